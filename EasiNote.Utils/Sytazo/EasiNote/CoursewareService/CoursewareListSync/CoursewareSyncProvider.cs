/*
 * An empty list-sync interface and an empty class that implements it.
 */
namespace Sytazo.EasiNote.CoursewareService.CoursewareListSync
{
    /// <summary>
    /// 课件列表的同步，启动时登记到容器
    /// </summary>
    public interface ICoursewareSyncProvider
    {
    }

    public class CoursewareSyncProvider : ICoursewareSyncProvider
    {
    }
}
