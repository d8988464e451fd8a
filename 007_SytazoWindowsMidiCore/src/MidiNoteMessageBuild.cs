/*
 * Mutable builder for note messages that edits one packed value field by field and turns it into a
 * message on Build. Build looks the packed value up in a synchronized Hashtable shared by every
 * builder and reuses a stored message when one exists. Equal values therefore yield the same
 * instance until Clear empties the cache.
 */
namespace Sytazo.Windows.MidiCore
{
    using System.Collections;

    public class MidiNoteMessageBuild : IMidiMessageBuild
    {
        /// <summary>
        /// Keyed by the packed value, so each distinct message is created once until Clear runs.
        /// </summary>
        private static readonly Hashtable _noteMessages = Hashtable.Synchronized(new Hashtable());
        private MidiNoteMessage _midiNoteMessage;
        private uint _midiMessage;

        public static int Count => _noteMessages.Count;

        /// <summary>
        /// Null until Build is called; edits made afterwards do not reach it until the next Build.
        /// </summary>
        public MidiNoteMessage MidiNoteMessage
        {
            get => _midiNoteMessage;
            private set => _midiNoteMessage = value;
        }

        internal uint MidiMessage
        { 
            get => _midiMessage; 
            set => _midiMessage = value;
        }

        public MidiNoteCommandType MidiNoteCommandType
        {
            get => MidiNoteMessage.GetMidiNoteCommandType(MidiMessage);
            set => MidiMessage = MidiNoteMessage.SetMidiNoteCommandType(MidiMessage, value);
        }
        
        public byte MidiChannel
        {
            get => MidiNoteMessage.GetMidiChannel(MidiMessage);
            set => MidiMessage = MidiNoteMessage.SetMidiChannel(MidiMessage, value);
        }

        public byte Data1
        {
            get => MidiShortMessage.GetData1(MidiMessage);
            set => MidiMessage = MidiShortMessage.SetData1(MidiMessage, value);
        }

        public byte Data2
        {
            get => MidiShortMessage.GetData2(MidiMessage);
            set => MidiMessage = MidiShortMessage.SetData2(MidiMessage, value);
        }

        /// <summary>
        /// Copies the packed value of any short message, not only note messages.
        /// </summary>
        public MidiNoteMessageBuild(MidiShortMessage midiShortMessage)
        {
            MidiMessage = midiShortMessage.IntMessage;
        }

        /// <summary>
        /// Starts from a zero value and sets ControlChange on channel 0 with Data1 120 and Data2 0.
        /// </summary>
        public MidiNoteMessageBuild()
        {
            MidiNoteCommandType = MidiNoteCommandType.ControlChange;
            MidiChannel = 0;
            Data1 = 120;
            Data2 = 0;
        }

        public void Build()
        {
            // 避免重复构造，同一实例无需再次构造
            MidiNoteMessage = (MidiNoteMessage) _noteMessages[MidiMessage];
            // On a cache hit the stored instance is used; on a miss a new message is created and
            // added under the same key.
            if (MidiNoteMessage == null)
            {
                MidiNoteMessage = new MidiNoteMessage(MidiMessage);
                _noteMessages.Add(MidiMessage, MidiNoteMessage);
            }
        }

        public static void Clear()
        {
            _noteMessages.Clear();
        }
    }
}
