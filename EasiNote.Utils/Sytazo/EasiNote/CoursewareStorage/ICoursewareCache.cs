using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.CoursewareStorage
{
    /// <summary>
    /// 本地课件缓存（数据库），登录之后可用
    /// </summary>
    public interface ICoursewareCache
    {
        /// <summary>
        /// 读取一个课件的缓存记录；没有时为 null
        /// </summary>
        CoursewareCacheEntry? GetCoursewareEntry(string coursewareId);

        /// <summary>
        /// 本地缓存中的所有课件与课件组
        /// </summary>
        Task<IList<Models.Common.LocalCoursewareEntry>> GetCoursewareEntriesAsync();
    }

    /// <summary>
    /// 一个课件的缓存记录
    /// </summary>
    public class CoursewareCacheEntry
    {
        public string CoursewareId { get; set; } = string.Empty;
    }
}
