/*
 * An empty courseware-download interface and an empty class, resolvable through that interface.
 */
namespace Sytazo.EasiNote.Courseware.Download
{
    /// <summary>
    /// 课件的下载，启动时登记到容器
    /// </summary>
    public interface ICoursewareDownloaderBuilder
    {
    }

    public class CoursewareDownloaderBuilder : ICoursewareDownloaderBuilder
    {
    }
}
