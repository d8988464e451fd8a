/*
 * Declares the single Init entry point for registering cooperation tasks.
 */
namespace Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation
{
    /// <summary>
    /// 登记本进程能接受的协作任务；在第一次需要协作时调用
    /// </summary>
    public interface IRemoteCooperationInitializer
    {
        void Init();
    }
}
