/*
 * Only an empty interface and an empty class implementing it.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 创作中心，启动时登记到容器
    /// </summary>
    public interface ICreationCenterProvider
    {
    }

    public class CreationCenterProvider : ICreationCenterProvider
    {
    }
}
