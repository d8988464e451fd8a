namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 播放器
    /// </summary>
    public interface IMidiPlayer
    {
        /// <summary>
        /// 播放器的状态
        /// </summary>
        PlayerState PlayerState { get; }

        /// <summary>
        /// 加载 MIDI 文件
        /// </summary>
        void Load(string midiFilePath);

        /// <summary>
        /// 播放
        /// </summary>
        void Play();

        /// <summary>
        /// 暂停
        /// </summary>
        void Pause();

        /// <summary>
        /// 继续播放
        /// </summary>
        void Resume();

        /// <summary>
        /// 停止
        /// </summary>
        void Stop();
    }
}
