/*
 * Pairs a memberless courseware item interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business.CoursewareItems
{
    /// <summary>
    /// 课件项，启动时登记到容器
    /// </summary>
    public interface ICoursewareItemProvider
    {
    }

    public class CoursewareItemProvider : ICoursewareItemProvider
    {
    }
}
