/*
 * Declares an empty interface and a class implementing it, with no members in either.
 */
namespace Sytazo.EasiNote.UI.Cloud.Editing.Aigc
{
    /// <summary>
    /// AI 课堂观察的界面，启动时登记到容器
    /// </summary>
    public interface IAigcClassroomObservationUIProvider
    {
    }

    public class AigcClassroomObservationUIProvider : IAigcClassroomObservationUIProvider
    {
    }
}
