/*
 * Tracks, per MIDI channel, which notes are sounding and which of three controller switches are
 * on, so that playback can be silenced on demand. Process is fed each note-type message as it is
 * played and updates a 16×128 table of sounding notes plus three per-channel flags. AllSoundOff
 * turns that state into a batch of release messages, clears the state, and hands the batch to
 * subscribers of Stopped, who have to send it to a device themselves. Reset clears the same state
 * silently, without producing any messages.
 */
using System;
using System.Collections;

namespace Sytazo.Windows.MidiCore
{

    public class MidiChannelStopper
    {
        public event EventHandler<MidiStopperArgs> Stopped;

        /// <summary>
        /// Indexed as [channel, note number], so channel must be 0–15 and note 0–127; any other
        /// value makes Process throw IndexOutOfRangeException. A cell holds the last note-on that
        /// started that note, or null once it has been released.
        /// </summary>
        private readonly MidiNoteMessage[,] _lastMsgs;
        /// <summary>
        /// One entry per channel; true while controller 64 was last sent with a value of 64 or
        /// more.
        /// </summary>
        private readonly bool[] _isSostenuto;
        private readonly bool[] _isSoftened;
        private readonly bool[] _isRetained;

        /// <summary>
        /// One builder is reused for every message AllSoundOff produces, setting only the fields
        /// each message needs before each Build.
        /// </summary>
        private readonly MidiNoteMessageBuild _msgBuild = new MidiNoteMessageBuild();

        public MidiChannelStopper()
        {
            _lastMsgs = new MidiNoteMessage[16, 128];
            _isSostenuto = new bool[16];
            _isSoftened = new bool[16];
            _isRetained = new bool[16];
        }

        /// <summary>
        /// Only note-on, note-off and controllers 64, 69 and 66 change state. The other listed
        /// command types are accepted and ignored, and a command type not in the switch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Process(MidiNoteMessage msg)
        {
            switch (msg.MidiNoteCommandType)
            {
                case MidiNoteCommandType.NoteOn:
                    // A note-on with Data2 of 0 is treated as a release and clears the cell, the
                    // same as a note-off.
                    if (msg.Data2 > 0)
                    {
                        _lastMsgs[msg.MidiChannel, msg.Data1] = msg;
                    }
                    else
                    {
                        _lastMsgs[msg.MidiChannel, msg.Data1] = null;
                    }
                    break;
                case MidiNoteCommandType.NoteOff:
                    _lastMsgs[msg.MidiChannel, msg.Data1] = null;
                    break;
                case MidiNoteCommandType.PolyPhonicAfterTouch:
                    break;
                case MidiNoteCommandType.ControlChange:
                    // Controller numbers other than 64, 69 and 66 fall through this switch and
                    // leave the state unchanged.
                    switch (msg.Data1)
                    {
                        case 64:
                            //保持开启
                            if (msg.Data2 > 63)
                            {
                                _isSostenuto[msg.MidiChannel] = true;
                            }
                            else
                            {
                                _isSostenuto[msg.MidiChannel] = false;
                            }
                            break;
                        case 69:
                            //弱音处理
                            if (msg.Data2 > 63)
                            {
                                _isSoftened[msg.MidiChannel] = true;
                            }
                            else
                            {
                                _isSoftened[msg.MidiChannel] = false;
                            }
                            break;
                        case 66:
                            //持续音
                            if (msg.Data2 > 63)
                            {
                                _isRetained[msg.MidiChannel] = true;
                            }
                            else
                            {
                                _isRetained[msg.MidiChannel] = false;
                            }
                            break;
                    }
                    break;
                case MidiNoteCommandType.ProgramChange:
                    break;
                case MidiNoteCommandType.ChannelAfterTouch:
                    break;
                case MidiNoteCommandType.PitchWheelChange:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void AllSoundOff()
        {        
            // Collects the whole batch across all channels, so subscribers receive one event
            // rather than one per channel.
            var list = new ArrayList();
            for (byte i = 0; i <= 15; i++)
            {
                for (var j = 0; j < 128; j++)
                {
                    // For example, a note-on for note 60 recorded on channel 2 produces one
                    // NoteOff on channel 2 with Data1 60, and the cell is then cleared so a second
                    // call produces nothing for it.
                    if (_lastMsgs[i, j] != null)
                    {
                        _msgBuild.MidiChannel = i;
                        _msgBuild.MidiNoteCommandType = MidiNoteCommandType.NoteOff;
                        _msgBuild.Data1 = _lastMsgs[i, j].Data1;
                        _msgBuild.Build();

                        list.Add(_msgBuild.MidiNoteMessage);
                        _lastMsgs[i, j] = null;
                    }
                }

                // Controller messages for active flags are appended after that channel's
                // note-offs, and each flag is cleared once its message is queued.
                if (_isSostenuto[i])
                {
                    _msgBuild.MidiChannel = i;
                    _msgBuild.MidiNoteCommandType = MidiNoteCommandType.ControlChange;
                    _msgBuild.Data1 = 64;
                    _msgBuild.Build();
                    list.Add(_msgBuild.MidiNoteMessage);
                    _isSostenuto[i] = false;
                }

                if (_isSostenuto[i])
                {
                    _msgBuild.MidiChannel = i;
                    _msgBuild.MidiNoteCommandType = MidiNoteCommandType.ControlChange;
                    _msgBuild.Data1 = 64;
                    _msgBuild.Build();
                    list.Add(_msgBuild.MidiNoteMessage);
                    _isSostenuto[i] = false;
                }

                if (_isSoftened[i])
                {
                    _msgBuild.MidiChannel = i;
                    _msgBuild.MidiNoteCommandType = MidiNoteCommandType.ControlChange;
                    _msgBuild.Data1 = 69;
                    _msgBuild.Build();
                    list.Add(_msgBuild.MidiNoteMessage);
                    _isSoftened[i] = false;
                }

                if (_isRetained[i])
                {
                    _msgBuild.MidiChannel = i;
                    _msgBuild.MidiNoteCommandType = MidiNoteCommandType.ControlChange;
                    _msgBuild.Data1 = 66;
                    _msgBuild.Build();
                    list.Add(_msgBuild.MidiNoteMessage);
                    _isRetained[i] = false;
                }

            }
            // Stopped is raised even when nothing was sounding, in which case the list is empty.
            OnStopped(new MidiStopperArgs(list));
        }

        protected virtual void OnStopped(MidiStopperArgs e)
        {
            Stopped?.Invoke(this, e);
        }

        /// <summary>
        /// Unlike AllSoundOff, this only forgets the tracked state; no messages are produced and
        /// Stopped is not raised.
        /// </summary>
        public void Reset()
        {
            for (var i = 0; i <= 15; i++)
            {
                for (var j = 0; j < 128; j++)
                {
                    _lastMsgs[i, j] = null;
                }

                _isSostenuto[i] = false;
                _isSoftened[i] = false;
                _isRetained[i] = false;
            }
        }
    }
}
