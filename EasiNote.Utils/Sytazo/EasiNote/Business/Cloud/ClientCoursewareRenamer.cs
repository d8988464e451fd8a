/*
 * An empty interface and its empty implementing class.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 课件的重命名，启动时登记到容器
    /// </summary>
    public interface IClientRenamer
    {
    }

    public class ClientCoursewareRenamer : IClientRenamer
    {
    }
}
