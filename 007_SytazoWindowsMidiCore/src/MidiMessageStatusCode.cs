namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 消息的状态字节
    /// </summary>
    public static class MidiMessageStatusCode
    {
        /// <summary>
        /// 元事件
        /// </summary>
        public const byte Meta = 0xFF;
    }
}
