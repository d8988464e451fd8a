namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的启动参数
    /// </summary>
    public class Options
    {
        /// <summary>
        /// 是否作为编辑/授课进程（Shell）启动；否则是云端（托盘）进程
        /// </summary>
        public bool IsShell { get; set; }

        /// <summary>
        /// 是否作为云端（托盘）进程启动
        /// </summary>
        public bool IsCloud => !IsShell;
    }
}
