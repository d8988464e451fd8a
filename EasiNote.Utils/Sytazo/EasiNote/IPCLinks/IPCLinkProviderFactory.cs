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
    }
}
