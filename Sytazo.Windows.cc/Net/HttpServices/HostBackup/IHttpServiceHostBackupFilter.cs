namespace Sytazo.Net.HttpServices.HostBackup
{
    /// <summary>
    /// 网络服务的请求在主机连不上时改用备用主机
    /// </summary>
    public interface IHttpServiceHostBackupFilter
    {
    }
}
