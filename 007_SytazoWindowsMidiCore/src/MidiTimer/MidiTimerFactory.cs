namespace Sytazo.Windows.MidiCore.MidiTimer
{
    /// <summary>
    /// midi计时器工厂类
    /// </summary>
    public class MidiTimerFactory
    {
        /// <summary>
        /// 生产midi计时器实例
        /// </summary>
        /// <returns></returns>
        public static IMidiTimer Create()
        {
            // Each call creates a separate timer; nothing is shared or cached.
            return new MidiTimer();
        }
    }
}
