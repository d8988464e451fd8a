/*
 * Pairs a memberless courseware list interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business.CoursewareItems
{
    /// <summary>
    /// 课件列表，启动时登记到容器
    /// </summary>
    public interface ICoursewareItemListProvider
    {
    }

    public class CoursewareItemListProvider : ICoursewareItemListProvider
    {
    }
}
