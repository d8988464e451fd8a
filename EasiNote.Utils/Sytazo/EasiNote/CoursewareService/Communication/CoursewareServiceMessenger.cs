/*
 * An empty messenger interface and an empty class that implements it.
 */
namespace Sytazo.EasiNote.CoursewareService.Communication
{
    /// <summary>
    /// 课件服务的进程间消息，启动时登记到容器
    /// </summary>
    public interface ICoursewareServiceMessenger
    {
    }

    public class CoursewareServiceMessenger : ICoursewareServiceMessenger
    {
    }
}
