// Stand-in for the courseware cloud's sync state of a courseware, which cannot be had here: the update is logged.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.CoursewareServer
{
    /// <summary>
    /// 课件内容与云端的同步状态
    /// </summary>
    public class CoursewareContentSyncProvider
    {
        public static CoursewareContentSyncProvider Instance { get; } = new CoursewareContentSyncProvider();

        /// <summary>
        /// 告知云端课件的同步状态（<paramref name="isSynced"/> 为 true 表示本地已保存）
        /// </summary>
        public void NotifyUpdateCoursewareState(string documentId, string documentName, bool isSynced) =>
            Log.Info($"[CoursewareContentSync] The courseware cloud is not available here: the state of {documentId} ({documentName}, synced: {isSynced}) is not sent.");
    }
}
