/*
 * Pairs a memberless courseware runtime status interface with a memberless class implementing it.
 */
namespace Sytazo.EasiNote.Business.Courseware.RuntimeStatus
{
    /// <summary>
    /// 课件的运行状态，启动时登记到容器
    /// </summary>
    public interface ICoursewareRuntimeStatusProvider
    {
    }

    public class CoursewareRuntimeStatusProvider : ICoursewareRuntimeStatusProvider
    {
    }
}
