/*
 * Pairs an empty interface with an empty class that implements it.
 */
namespace Sytazo.EasiNote.Business.Mirror
{
    /// <summary>
    /// 投屏子进程的管理，启动时登记到容器
    /// </summary>
    public interface IMirrorSubprocessManager
    {
    }

    public class MirrorSubprocessManager : IMirrorSubprocessManager
    {
    }
}
