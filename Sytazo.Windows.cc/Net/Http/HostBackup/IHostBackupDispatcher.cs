namespace Sytazo.Net.Http.HostBackup
{
    /// <summary>
    /// 主机连不上时，给出它的备用主机
    /// </summary>
    public interface IHostBackupDispatcher
    {
        /// <summary>
        /// <paramref name="host"/> 的备用主机；没有时为 null
        /// </summary>
        string? GetBackupHost(string host);
    }
}
