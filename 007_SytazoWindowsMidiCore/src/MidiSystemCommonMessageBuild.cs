/*
 * Builder for system common messages that keeps one packed value and edits its status and data
 * bytes through the MidiShortMessage helpers. On Build it returns a cached instance for that
 * value. The cache is a static synchronized Hashtable shared by every builder, so identical values
 * yield the same message object until Clear runs.
 */
namespace Sytazo.Windows.MidiCore
{
    using System.Collections;

    public class MidiSystemCommonMessageBuild : IMidiMessageBuild
    {
        private static readonly Hashtable _systemInfoMessages = Hashtable.Synchronized(new Hashtable());
        private MidiSystemCommonMessage _midiSystemInfoMessage;
        private uint _msg;
        
        public static int Count => _systemInfoMessages.Count;

        /// <summary>
        /// Null until the first Build.
        /// </summary>
        public MidiSystemCommonMessage MidiSystemInfoMessage
        {
            get => _midiSystemInfoMessage;
            private set => _midiSystemInfoMessage = value;
        }

        /// <summary>
        /// The packed value being edited; it is 0 until a constructor sets it.
        /// </summary>
        internal uint Msg
        {
            get => _msg;
            set => _msg = value;
        }
        
        public MidiSystemCommonType MidiSystemCommonType
        {
            get => (MidiSystemCommonType) MidiShortMessage.GetStatusCode(Msg);
            // Replaces only the status byte and keeps any data bytes already set.
            set => Msg = MidiShortMessage.SetStatusCode(Msg, (byte) value);
        }

        public byte Data1
        {
            get => MidiShortMessage.GetData1(Msg);
            set => Msg = MidiShortMessage.SetData1(Msg, value);
        }

        public byte Data2
        {
            get => MidiShortMessage.GetData2(Msg);
            set => Msg = MidiShortMessage.SetData2(Msg, value);
        }

        public MidiSystemCommonMessageBuild()
        {
            // Data1 and Data2 stay 0 here.
            MidiSystemCommonType = MidiSystemCommonType.TuneRequest;
        }

        public MidiSystemCommonMessageBuild(MidiSystemCommonMessage message)
        {
            Init(message);
        }

        /// <summary>
        /// Overwrites every edit made so far with the given message's packed value.
        /// </summary>
        public void Init(MidiSystemCommonMessage message)
        {
            Msg = message.IntMessage;
        }

        public void Build()
        {
            // 避免重复构造，同一实例无需再次构造
            MidiSystemInfoMessage = (MidiSystemCommonMessage)_systemInfoMessages[Msg];
            // A hit reuses the stored message; a miss creates one and stores it under the same
            // key.
            if (MidiSystemInfoMessage == null)
            {
                MidiSystemInfoMessage = new MidiSystemCommonMessage(Msg);
                _systemInfoMessages.Add(Msg, MidiSystemInfoMessage);
            }
        }

        public static void Clear()
        {
            _systemInfoMessages.Clear();
        }
    }
}
