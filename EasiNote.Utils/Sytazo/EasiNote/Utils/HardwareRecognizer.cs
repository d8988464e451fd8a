namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 程序运行在哪类设备上：会议平板（IWB）或 PC。由设备信息启动任务按配置设置，默认 PC
    /// </summary>
    public static class HardwareRecognizer
    {
        public static bool IsIwb { get; private set; }

        public static void SetIsIwb(bool isIwb) => IsIwb = isIwb;

        /// <summary>
        /// 是否是本公司的会议平板（识别为会议平板的设备都是）
        /// </summary>
        public static bool IsRealVelsatecIwb => IsIwb;
    }
}
