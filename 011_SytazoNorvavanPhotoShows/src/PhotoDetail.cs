/*
 * Tracks one cached photo: its Id, a fixed cache file path, and whether a download is running.
 * PhotosCache creates each instance and sets IsDownloading under a lock on it. When a download
 * ends, PhotosCache calls one of the three internal raise methods.
 */
using System;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 缓存中的一张图片：本地文件的路径和下载的进展。下载结束时在开始下载的线程上发出三个事件之一
    /// </summary>
    public class PhotoDetail
    {
        internal PhotoDetail(string id, string path)
        {
            Id = id;
            Path = path;
        }

        public string Id { get; }

        /// <summary>
        /// 图片在缓存中的文件，下载完成后才存在
        /// </summary>
        public string Path { get; }

        public bool IsDownloading { get; internal set; }

        public event EventHandler? DownloadCompleted;

        public event EventHandler<ErrorState>? DownloadFailed;

        public event EventHandler? DownloadCanceled;

        /// <summary>
        /// Each raise method clears IsDownloading before invoking handlers. A handler that calls
        /// PhotosCache.GetPhotoByPhotoId again therefore sees no running download, and after a
        /// failure or cancel that call starts a new one, because no file exists.
        /// </summary>
        internal void OnDownloadCompleted()
        {
            IsDownloading = false;
            DownloadCompleted?.Invoke(this, EventArgs.Empty);
        }

        internal void OnDownloadFailed(ErrorState error)
        {
            IsDownloading = false;
            DownloadFailed?.Invoke(this, error);
        }

        internal void OnDownloadCanceled()
        {
            IsDownloading = false;
            DownloadCanceled?.Invoke(this, EventArgs.Empty);
        }
    }
}
