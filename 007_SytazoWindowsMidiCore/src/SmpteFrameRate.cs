/*
 * Stored negated as in the header byte; 30 drop-frame is -29.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// SMPTE 帧率（文件头时间格式高字节的有符号值）
    /// </summary>
    public enum SmpteFrameRate : sbyte
    {
        Smpte24 = -24,
        Smpte25 = -25,
        Smpte30Drop = -29,
        Smpte30 = -30,
    }
}
