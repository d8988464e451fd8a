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
    }

    /// <summary>
    /// 一个课件的缓存记录
    /// </summary>
    public class CoursewareCacheEntry
    {
        public string CoursewareId { get; set; } = string.Empty;
    }
}
