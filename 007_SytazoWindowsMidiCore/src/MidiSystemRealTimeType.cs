/*
 * One-byte real-time status codes; Reset's 0xFF equals MidiMessageStatusCode.Meta, so context
 * tells them apart.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 系统实时消息的状态字节
    /// </summary>
    public enum MidiSystemRealTimeType : byte
    {
        Clock = 0xF8,
        Tick = 0xF9,
        Start = 0xFA,
        Continue = 0xFB,
        Stop = 0xFC,
        ActiveSense = 0xFE,
        Reset = 0xFF,
    }
}
