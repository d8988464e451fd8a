/*
 * Pairs a memberless courseware sharing interface with its memberless implementation class.
 */
namespace Sytazo.EasiNote.Business.Courseware.Operations
{
    /// <summary>
    /// 课件的分享，启动时登记到容器
    /// </summary>
    public interface ICoursewareShareProvider
    {
    }

    public class CoursewareShareProvider : ICoursewareShareProvider
    {
    }
}
