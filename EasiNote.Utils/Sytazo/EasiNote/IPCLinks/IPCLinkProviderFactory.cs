using Sytazo.EasiNote.Business.DuplexInstance.EasiServerIpc.ClientManage;
using Sytazo.EasiNote.Business.Foundation.IPCLinks;

namespace Sytazo.EasiNote.IPCLinks
{
    /// <summary>
    /// 进程间的连接
    /// </summary>
    public static class IPCLinkProviderFactory
    {
        /// <summary>
        /// Shell 到 Cloud 的连接（在 Shell 进程中使用）
        /// </summary>
        public static ShellLinkProvider ShellLinkProvider { get; } = new ShellLinkProvider();

        /// <summary>
        /// Cloud 等待 Shell 连接的服务（在 Cloud 进程中，<see cref="Build"/> 之后）
        /// </summary>
        public static CloudLinkProvider CloudLinkProvider { get; private set; } = null!;

        /// <summary>
        /// 按进程建立连接：Cloud 开始等待 Shell 连接
        /// </summary>
        public static void Build(IPCLinkEnvironment environment, EasiClientInfoBuilder builder)
        {
            if (environment.IsCloud)
            {
                CloudLinkProvider = new CloudLinkProvider();
            }
        }
    }
}
