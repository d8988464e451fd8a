/*
 * Keeps the latest controller, program, pitch wheel and aftertouch message for each channel, then
 * replays them as one batch. Process files each incoming note message into per-channel slots and
 * overwrites earlier ones of the same kind. Chase gathers every filled slot into a list, empties
 * those slots and raises MidiChased with the list. Reset empties the slots without raising
 * anything. The slots persist between calls, so a Chase reports only what arrived since the
 * previous Chase or Reset.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;
    using System.Collections;

    public class MidiChannelChaser
    {
        /// <summary>
        /// Indexed by channel (0–15) and controller number (Data1, 0–127), so each controller keeps
        /// only its most recent message.
        /// </summary>
        private readonly MidiNoteMessage[,] _akLastNoteMessages;
        /// <summary>
        /// One slot per channel; a later message of the same kind on the same channel replaces the
        /// earlier one.
        /// </summary>
        private readonly MidiNoteMessage[] _programChangeMessages;
        private readonly MidiNoteMessage[] _pitchWheelChangeMessage;
        private readonly MidiNoteMessage[] _channelAfterTouchMessage;
        /// <summary>
        /// Poly aftertouch is kept per channel only, not per key, so the last message on that
        /// channel wins whichever key it names.
        /// </summary>
        private readonly MidiNoteMessage[] _polyPhonicAfterTouchMessage;

        public event EventHandler<MidiChasedArgs> MidiChased;
        
        public MidiChannelChaser()
        {
            _akLastNoteMessages = new MidiNoteMessage[16, 128];
            _programChangeMessages = new MidiNoteMessage[16];
            _pitchWheelChangeMessage = new MidiNoteMessage[16];
            _channelAfterTouchMessage = new MidiNoteMessage[16];
            _polyPhonicAfterTouchMessage = new MidiNoteMessage[16];
        }
        public void Process(MidiNoteMessage msg)
        {
            // Note on and note off are accepted but not stored; any command type not listed here
            // throws ArgumentOutOfRangeException.
            switch (msg.MidiNoteCommandType)
            {
                // Data1 picks the controller slot; a value above 127 lies outside the second
                // dimension and throws IndexOutOfRangeException.
                case MidiNoteCommandType.ControlChange: _akLastNoteMessages[msg.MidiChannel, msg.Data1] = msg; break;
                case MidiNoteCommandType.ProgramChange: _programChangeMessages[msg.MidiChannel] = msg; break;
                case MidiNoteCommandType.PitchWheelChange: _pitchWheelChangeMessage[msg.MidiChannel] = msg; break;
                case MidiNoteCommandType.ChannelAfterTouch: _channelAfterTouchMessage[msg.MidiChannel] = msg; break;
                case MidiNoteCommandType.PolyPhonicAfterTouch: _polyPhonicAfterTouchMessage[msg.MidiChannel] = msg; break;
                case MidiNoteCommandType.NoteOff:
                case MidiNoteCommandType.NoteOn: break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public void Chase()
        {
            // Output order is channel 0 to 15; within a channel, controllers come first by
            // ascending number, then program change, pitch wheel, channel aftertouch and poly
            // aftertouch.
            var list = new ArrayList();
            for (int channel = 0; channel <= 15; channel++)
            {
                for (int i = 0; i < 128; i++)
                {
                    if (_akLastNoteMessages[channel, i] != null)
                    {
                        list.Add(_akLastNoteMessages[channel, i]);
                        // Each slot is cleared as soon as it is collected, so a stored message is
                        // reported by at most one Chase.
                        _akLastNoteMessages[channel, i] = null;
                    }
                }

                if (_programChangeMessages[channel] != null)
                {
                    list.Add(_programChangeMessages[channel]);
                    _programChangeMessages[channel] = null;
                }

                if (_pitchWheelChangeMessage[channel] != null)
                {
                    list.Add(_pitchWheelChangeMessage[channel]);
                    _pitchWheelChangeMessage[channel] = null;
                }
                
                if (_channelAfterTouchMessage[channel] != null)
                {
                    list.Add(_channelAfterTouchMessage[channel]);
                    _channelAfterTouchMessage[channel] = null;
                }
                
                if (_polyPhonicAfterTouchMessage[channel] != null)
                {
                    list.Add(_polyPhonicAfterTouchMessage[channel]);
                    _polyPhonicAfterTouchMessage[channel] = null;
                }
            }

            // Raised even when nothing was stored, in which case the list is empty.
            OnChased(new MidiChasedArgs(list));
        }

        /// <summary>
        /// Discards every stored message without raising MidiChased.
        /// </summary>
        public void Reset()
        {
            for (int channel = 0; channel <= 15; channel++)
            {
                for (int i = 0; i < 128; i++)
                {
                    _akLastNoteMessages[channel, i] = null;
                }

                _programChangeMessages[channel] = null;
                _pitchWheelChangeMessage[channel] = null;
                _channelAfterTouchMessage[channel] = null;
                _polyPhonicAfterTouchMessage[channel] = null;
            }
        }
        
        /// <summary>
        /// Derived classes can override this to intercept the batch; the null-conditional call does
        /// nothing when no handler is attached.
        /// </summary>
        protected virtual void OnChased(MidiChasedArgs e)
        {
            MidiChased?.Invoke(this, e);
        }
    }
}
