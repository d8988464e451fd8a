/*
 * Channel-voice short message whose status byte splits into a command in the high four bits and a
 * channel in the low four. The static helpers read or replace either part of a packed message
 * value, and MidiNoteMessageBuild uses them to edit values before any message exists.
 */
namespace Sytazo.Windows.MidiCore
{
    public class MidiNoteMessage : MidiShortMessage
    {
        /// <summary>
        /// Example: status 0x93 masks to command bits 0x90 and to channel 3.
        /// </summary>
        private const uint MidiMessageCommandType = 0b1111_0000;
        private const uint MidiMessageGroupType = 0b0000_1111;
        public const byte MidiChannelMaxValue = 15;

        public MidiNoteMessage(uint message) : base(MidiMessageType.Note, message)
        {
        }

        /// <summary>
        /// The status byte is command OR channel, so the channel must be 0–15; a larger value would
        /// spill into the command bits.
        /// </summary>
        public MidiNoteMessage(MidiNoteCommandType midiNoteCommandType, byte midiChannel, byte data1, byte data2 = 0) 
            : base(MidiMessageType.Note, (byte) ((byte) midiNoteCommandType | midiChannel), data1, data2)
        {
        }

        public byte MidiMessageTypeCode => GetStatusCode(IntMessage);
        public MidiNoteCommandType MidiNoteCommandType => GetMidiNoteCommandType(IntMessage);

        public byte MidiChannel => GetMidiChannel(IntMessage);

        internal static uint SetMidiNoteCommandType(uint message, MidiNoteCommandType midiNoteCommandType)
        {
            // Clears bits 4–7 and then ORs in the command's value, keeping the channel and both
            // data bytes.
            return (message & ~MidiMessageCommandType) | (byte) midiNoteCommandType;
        }

        internal static uint SetMidiChannel(uint message, int midiChannel)
        {
            // Keeps only the channel's low four bits, so 18 becomes 2.
            return (message & ~MidiMessageGroupType) | ((uint) midiChannel & MidiMessageGroupType);
        }

        internal static byte GetMidiChannel(uint message) => (byte) (message & MidiMessageGroupType);

        internal static MidiNoteCommandType GetMidiNoteCommandType(uint message) => (MidiNoteCommandType) (message & MidiMessageCommandType);

        /// <summary>
        /// These are the two commands that carry a single data byte.
        /// </summary>
        internal static bool IsChannelAfterTouchOrProgramChange(MidiNoteCommandType midiNoteCommandType)
        {
            return midiNoteCommandType is MidiNoteCommandType.ChannelAfterTouch or MidiNoteCommandType.ProgramChange;
        }
    }
}
