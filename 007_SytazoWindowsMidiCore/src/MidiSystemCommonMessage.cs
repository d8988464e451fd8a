/*
 * System common short message whose type is its status byte; it can be made from a raw value, from
 * a type alone with the type's value as the whole packed value, or from a type with one or two
 * data bytes.
 */
namespace Sytazo.Windows.MidiCore
{
    public class MidiSystemCommonMessage : MidiShortMessage
    {
        public MidiSystemCommonMessage(uint message) : base(MidiMessageType.SystemCommon, message)
        {
        }

        public MidiSystemCommonMessage(MidiSystemCommonType type) : this((uint)type)
        {
            
        }

        public MidiSystemCommonMessage(MidiSystemCommonType type, byte data1, byte data2 = 0) : 
            base(MidiMessageType.SystemCommon, (byte) type, data1, data2)
        {
        }

        /// <summary>
        /// Reads back only the status byte and ignores the data bytes.
        /// </summary>
        public MidiSystemCommonType MidiSystemCommonType => (MidiSystemCommonType) GetStatusCode(IntMessage);
    }
}
