/*
 * Holds progress and state for one on-demand download. Report always stores the progress but
 * raises DownloadStateChanged only when the state changes.
 */
using System;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.CrossProcessResourceDownload.Base
{
    /// <summary>
    /// 一个按需下载的组件的下载进度与状态
    /// </summary>
    public class ResourceDownloadViewModel
    {
        public double ProgressPercentage { get; private set; }

        public DownloadState DownloadState { get; private set; }

        /// <summary>
        /// 是否在后台静默更新（不显示进度）
        /// </summary>
        public bool IsSilentUpdate { get; set; }

        public event EventHandler<DownloadStateChangedEventArgs>? DownloadStateChanged;

        /// <summary>
        /// 更新下载的进度与状态，状态变了时通知
        /// </summary>
        public void Report(DownloadState state, double progressPercentage)
        {
            // Progress is stored before the state check, so event handlers already see the new
            // percentage.
            ProgressPercentage = progressPercentage;
            // Example: reporting Downloading at 10 and then at 40 raises one event. Reporting None
            // first raises nothing, because the state starts as None.
            if (DownloadState != state)
            {
                DownloadState = state;
                DownloadStateChanged?.Invoke(this, new DownloadStateChangedEventArgs(state));
            }
        }
    }
}
