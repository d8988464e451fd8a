/*
 * Pairs a memberless element monitor interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 监视白板元素的变化，启动时登记到容器
    /// </summary>
    public interface IElementMonitorManager
    {
    }

    public class ElementMonitorManager : IElementMonitorManager
    {
    }
}
