/*
 * Declares a member-less interface and a member-less class implementing it.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 课件积分，启动时登记到容器
    /// </summary>
    public interface ICoursewareIntegrableProvider
    {
    }

    public class CoursewareIntegrableProvider : ICoursewareIntegrableProvider
    {
    }
}
