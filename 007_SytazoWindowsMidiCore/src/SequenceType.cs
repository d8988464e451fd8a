namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 文件头时间格式
    /// </summary>
    public enum SequenceType
    {
        /// <summary>
        /// 每四分音符的 Tick 数
        /// </summary>
        Ppqn,
        /// <summary>
        /// SMPTE 帧与每帧 Tick 数
        /// </summary>
        Smpte,
    }
}
