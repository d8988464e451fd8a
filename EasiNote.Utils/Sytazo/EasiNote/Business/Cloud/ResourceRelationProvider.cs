/*
 * Declares an interface with no members and a class implementing it.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 资源之间的关联（课件与其引用的资源），启动时登记到容器
    /// </summary>
    public interface IResourceRelationProvider
    {
    }

    public class ResourceRelationProvider : IResourceRelationProvider
    {
    }
}
