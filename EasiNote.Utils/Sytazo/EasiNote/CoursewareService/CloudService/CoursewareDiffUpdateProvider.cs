/*
 * An empty incremental-update interface paired with an empty implementing class.
 */
namespace Sytazo.EasiNote.CoursewareService.CloudService
{
    /// <summary>
    /// 课件的增量更新，启动时登记到容器
    /// </summary>
    public interface ICoursewareDiffUpdateProvider
    {
    }

    public class CoursewareDiffUpdateProvider : ICoursewareDiffUpdateProvider
    {
    }
}
