/*
 * Pairs a memberless courseware group sharing interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business.Courseware.Operations
{
    /// <summary>
    /// 课件组的分享，启动时登记到容器
    /// </summary>
    public interface ICoursewareGroupShareProvider
    {
    }

    public class CoursewareGroupShareProvider : ICoursewareGroupShareProvider
    {
    }
}
