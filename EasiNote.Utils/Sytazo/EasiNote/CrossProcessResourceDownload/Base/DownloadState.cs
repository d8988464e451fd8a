namespace Sytazo.EasiNote.CrossProcessResourceDownload.Base
{
    /// <summary>
    /// 资源的下载状态
    /// </summary>
    public enum DownloadState
    {
        /// <summary>
        /// 未下载
        /// </summary>
        None,

        Downloading,

        /// <summary>
        /// 不需要下载
        /// </summary>
        MustNotDownload,

        DownloadFailed,

        /// <summary>
        /// 下载的安装包校验失败
        /// </summary>
        VerifyFailed,
    }

    /// <summary>
    /// 资源与云端版本比较的结果
    /// </summary>
    public enum ResourceDownloadStatus
    {
        UpToDate,

        /// <summary>
        /// 未登录，尚未下载
        /// </summary>
        AnonymousNotDownloaded,

        PackageOutOfDate,

        /// <summary>
        /// 已下载，尚未安装
        /// </summary>
        PackageDownloadCompleted,

        DownloadFailed,
    }

    public class DownloadStateChangedEventArgs : EventArgs
    {
        public DownloadStateChangedEventArgs(DownloadState downloadState)
        {
            DownloadState = downloadState;
        }

        public DownloadState DownloadState { get; }
    }
}
