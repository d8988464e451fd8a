/*
 * An interface without members and a class implementing it, also without members.
 */
namespace Sytazo.EasiNote.UI.Cloud.Editing.Aigc
{
    /// <summary>
    /// AI 教学指导的白板工具，启动时登记到容器
    /// </summary>
    public interface IAigcTeachingGuidanceBoardUtility
    {
    }

    public class AigcTeachingGuidanceBoardUtility : IAigcTeachingGuidanceBoardUtility
    {
    }
}
