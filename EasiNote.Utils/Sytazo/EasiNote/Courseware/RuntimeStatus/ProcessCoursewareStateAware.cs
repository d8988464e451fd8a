/*
 * An empty courseware-state interface and an empty class that implements it.
 */
namespace Sytazo.EasiNote.Courseware.RuntimeStatus
{
    /// <summary>
    /// 感知各进程打开的课件，启动时登记到容器
    /// </summary>
    public interface ICoursewareStateAware
    {
    }

    public class ProcessCoursewareStateAware : ICoursewareStateAware
    {
    }
}
