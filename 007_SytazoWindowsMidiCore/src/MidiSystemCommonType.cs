/*
 * System common status bytes; 0xF4 and 0xF5 have no member here.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 系统公共消息的状态字节
    /// </summary>
    public enum MidiSystemCommonType : byte
    {
        MidiTimeCode = 0xF1,
        SongPositionPointer = 0xF2,
        SongSelect = 0xF3,
        TuneRequest = 0xF6,
    }
}
