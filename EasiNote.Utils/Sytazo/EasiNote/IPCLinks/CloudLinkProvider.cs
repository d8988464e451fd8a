using Sytazo.EasiNote.Business.DuplexInstance.Server;

namespace Sytazo.EasiNote.IPCLinks
{
    /// <summary>
    /// Cloud 一端的连接：创建时开始在 <see cref="ServerProxy.PipeName"/> 上等待 Shell 连接
    /// </summary>
    public sealed class CloudLinkProvider
    {
        internal CloudLinkProvider()
        {
            _ = ServerProxy.Instance;
        }

        /// <summary>
        /// 停止等待并断开所有 Shell
        /// </summary>
        public void StopServer() => ServerProxy.Instance.Stop();
    }
}
