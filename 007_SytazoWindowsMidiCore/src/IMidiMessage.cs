namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 消息
    /// </summary>
    public interface IMidiMessage
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        MidiMessageType MidiMessageType { get; }

        /// <summary>
        /// 获取消息的完整字节数组（写入文件时的格式）
        /// </summary>
        byte[] GetMessageByteArray();
    }
}
