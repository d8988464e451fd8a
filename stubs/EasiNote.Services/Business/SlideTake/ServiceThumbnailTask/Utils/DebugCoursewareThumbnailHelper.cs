// Stand-in for pulling courseware from the courseware cloud for debugging, which cannot be had here: the request
// is logged and nothing is downloaded.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils
{
    /// <summary>
    /// 调试用：拉取云端课件（"id:版本"），可下载到文件夹或生成缩略图
    /// </summary>
    public static class DebugCoursewareThumbnailHelper
    {
        public static void PullCourseware(string? courseware, DebugCoursewareDownloadOption? option = null) =>
            Log.Info($"[DebugCoursewareThumbnailHelper] The courseware cloud is not available here: {courseware} is not pulled"
                     + (option?.IsDownload == true ? $" to {option.DownloadTargetFolder}." : "."));
    }

    public class DebugCoursewareDownloadOption
    {
        public bool IsDownload { get; set; }

        public string? DownloadTargetFolder { get; set; }

        public bool IsThumbnail { get; set; }
    }
}
