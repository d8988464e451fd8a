/*
 * Meta event type codes, the byte after 0xFF in a Standard MIDI File meta event.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 元事件类型（0xFF 之后的类型字节）
    /// </summary>
    public enum MidiMetaMessageType
    {
        SequenceNumber = 0x00,
        Text = 0x01,
        Copyright = 0x02,
        TrackName = 0x03,
        InstrumentName = 0x04,
        Lyric = 0x05,
        Marker = 0x06,
        CuePoint = 0x07,
        ChannelPrefix = 0x20,
        PortPrefix = 0x21,
        EndOfTrack = 0x2F,
        /// <summary>
        /// MidiInternalClock.Process reacts only to this type, reading a new tempo from it.
        /// </summary>
        Tempo = 0x51,
        SmpteOffset = 0x54,
        TimeSignature = 0x58,
        KeySignature = 0x59,
        SequencerSpecific = 0x7F,
    }
}
