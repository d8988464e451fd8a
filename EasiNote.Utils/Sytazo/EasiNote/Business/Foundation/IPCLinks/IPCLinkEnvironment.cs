namespace Sytazo.EasiNote.Business.Foundation.IPCLinks
{
    /// <summary>
    /// 建立进程间连接时本进程的情况
    /// </summary>
    public class IPCLinkEnvironment
    {
        /// <summary>
        /// 本进程是否为 Cloud
        /// </summary>
        public bool IsCloud { get; } = EN.CommandOptions.IsCloud;
    }
}
