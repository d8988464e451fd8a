using System;

namespace Sytazo.Windows.MidiCore.MidiTimer
{
    /// <summary>
    /// 周期性触发的 midi 计时器
    /// </summary>
    public interface IMidiTimer : IDisposable
    {
        /// <summary>
        /// 每个周期触发一次，在计时器线程上
        /// </summary>
        event EventHandler Tick;

        /// <summary>
        /// 周期（毫秒）
        /// </summary>
        int Period { get; }

        /// <summary>
        /// 开始计时
        /// </summary>
        void Start();

        /// <summary>
        /// 停止计时
        /// </summary>
        void Stop();
    }
}
