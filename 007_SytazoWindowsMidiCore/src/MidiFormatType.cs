namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 文件格式
    /// </summary>
    public enum MidiFormatType
    {
        /// <summary>
        /// 格式 0：单音轨
        /// </summary>
        SingleTrackChunk = 0,
        /// <summary>
        /// 格式 1：多音轨同时播放
        /// </summary>
        MultipleTrackChunk = 1,
        /// <summary>
        /// 格式 2：多个独立的序列
        /// </summary>
        MultipleSequenceChunk = 2,
    }
}
