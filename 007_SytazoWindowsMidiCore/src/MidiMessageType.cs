namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 消息类型
    /// </summary>
    public enum MidiMessageType
    {
        /// <summary>
        /// 通道消息（0x80 ~ 0xEF）
        /// </summary>
        Note,
        /// <summary>
        /// 元事件（0xFF）
        /// </summary>
        Meta,
        /// <summary>
        /// 系统专用消息（0xF0 / 0xF7）
        /// </summary>
        SystemExcusive,
        /// <summary>
        /// 系统公共消息（0xF1 ~ 0xF6）
        /// </summary>
        SystemCommon,
        /// <summary>
        /// 系统实时消息（0xF8 ~ 0xFF）
        /// </summary>
        SystemRealTime,
    }
}
