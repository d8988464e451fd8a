/*
 * Downloads photos by Id into a cache folder and hands out one PhotoDetail per Id.
 * GetPhotoByPhotoId creates or reuses the detail. It starts a background download only when no
 * file exists at the detail's path and none is running. The download writes to a side file, moves
 * it into place, and reports the outcome through the detail's events.
 */
using Sytazo.IO;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片的本地缓存：按 Id 从图片服务下载到 <see cref="CacheFolder"/>，已有文件时不再下载
    /// </summary>
    public static class PhotosCache
    {
        private static readonly ConcurrentDictionary<string, PhotoDetail> Photos = new ConcurrentDictionary<string, PhotoDetail>(StringComparer.Ordinal);

        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// 图片服务的地址（如 http://127.0.0.1:5090/），图片从 <c>{地址}photos/{Id}</c> 下载；为 null 时下载失败
        /// </summary>
        public static Uri? ServiceAddress { get; set; }

        /// <summary>
        /// 缓存图片文件的文件夹
        /// </summary>
        public static string CacheFolder { get; set; } = Path.Combine(Path.GetTempPath(), "Sytazo", "PhotoShows");

        /// <summary>
        /// Id 为 <paramref name="photoId"/> 的图片；缓存中没有文件、也没在下载时开始下载
        /// </summary>
        public static PhotoDetail GetPhotoByPhotoId(string photoId)
        {
            // The file name is the Id with each invalid file-name character replaced by "_", so
            // "a/b" becomes "a_b". The path uses CacheFolder as it is at the first lookup of that
            // Id; later changes to CacheFolder don't move existing entries.
            var photo = Photos.GetOrAdd(photoId, id => new PhotoDetail(id, Path.Combine(CacheFolder, string.Join("_", id.Split(Path.GetInvalidFileNameChars())))));
            // The check and the flag are done under a lock on the detail, so concurrent callers
            // start at most one download per detail.
            lock (photo)
            {
                if (photo.IsDownloading || File.Exists(photo.Path)) return photo;
                photo.IsDownloading = true;
            }

            // The download is not awaited: the caller gets the detail at once and learns the
            // result only from its events.
            _ = DownloadAsync(photo);
            return photo;
        }

        private static async Task DownloadAsync(PhotoDetail photo)
        {
            // 先写到临时文件，下载完整后才出现在缓存的路径上
            var downloading = photo.Path + ".downloading";
            try
            {
                // A missing address becomes an InvalidOperationException, so it lands in the
                // failure branch below.
                if (ServiceAddress == null) throw new InvalidOperationException("没有设定图片服务的地址。");
                using (var response = await Client.GetAsync(new Uri(ServiceAddress, "photos/" + Uri.EscapeDataString(photo.Id))))
                {
                    response.EnsureSuccessStatusCode();
                    Directory.CreateDirectory(CacheFolder);
                    using (var file = File.Create(downloading))
                    {
                        await response.Content.CopyToAsync(file);
                    }
                }

                // The overwrite replaces any file that appeared at the cache path in the meantime.
                File.Move(downloading, photo.Path, true);
            }
            catch (OperationCanceledException)
            {
                photo.OnDownloadCanceled();
                return;
            }
            catch (Exception ex) when (ex is HttpRequestException or IOException or InvalidOperationException or UnauthorizedAccessException)
            {
                Log.Error($"[PhotoShows] 下载图片 {photo.Id} 失败", ex);
                photo.OnDownloadFailed(new ErrorState(ex.Message, ex));
                return;
            }

            photo.OnDownloadCompleted();
        }
    }
}
