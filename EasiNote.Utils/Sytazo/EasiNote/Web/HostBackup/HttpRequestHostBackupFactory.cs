/*
 * Holds two static host-backup hooks that are assigned from outside, and builds web-service
 * settings.
 */
using Sytazo.Net.Http.HostBackup;
using Sytazo.Net.HttpServices.HostBackup;
using Sytazo.Net.WebServices;

namespace Sytazo.EasiNote.Web.HostBackup
{
    /// <summary>
    /// 带主机备用的网络请求，启动时登记到容器
    /// </summary>
    public interface IHttpRequestHostBackupFactory
    {
    }

    /// <summary>
    /// 带主机备用的网络请求：备用分派由启动任务设置
    /// </summary>
    public class HttpRequestHostBackupFactory : IHttpRequestHostBackupFactory
    {
        /// <summary>
        /// Null until something assigns it. Because it is static, one value is shared by every
        /// instance and by all callers.
        /// </summary>
        public static IHostBackupDispatcher? EasiNoteHostBackupDispatcher { get; set; }

        /// <summary>
        /// Like the dispatcher: null until assigned, and shared by the whole process.
        /// </summary>
        public static IHttpServiceHostBackupFilter? EasiNoteHttpServiceHostBackupFilter { get; set; }

        /// <summary>
        /// 网络服务的设置：主机由 <see cref="WebServiceSettings.HostVariable"/> 指定时用它
        /// </summary>
        public static WebServiceSettings BuildSettingsWithHostBackup() => new WebServiceSettings();
    }
}
