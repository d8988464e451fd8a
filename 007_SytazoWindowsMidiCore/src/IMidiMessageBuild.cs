namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 消息构造器
    /// </summary>
    public interface IMidiMessageBuild
    {
        /// <summary>
        /// 按当前设置的值构造消息
        /// </summary>
        void Build();
    }
}
