/*
 * The read side of a download's progress and state, with a settable silent flag and a state-change
 * event. Its members carry the same names as ResourceDownloadViewModel's.
 */
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// 直播推流服务下载的状态
    /// </summary>
    public interface ICalnelioLiveDownloadCloudViewModel
    {
        /// <summary>
        /// 下载进度（0~100）
        /// </summary>
        double ProgressPercentage { get; }

        DownloadState DownloadState { get; }

        /// <summary>
        /// 是否静默下载（不提示用户）
        /// </summary>
        bool IsSilentUpdate { get; set; }

        event EventHandler<DownloadStateChangedEventArgs> DownloadStateChanged;
    }
}
