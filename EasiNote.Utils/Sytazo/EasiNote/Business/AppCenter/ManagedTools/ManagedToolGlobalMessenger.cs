using Sytazo.EasiNote.AppCenter.ManagedTools;

namespace Sytazo.EasiNote.Business.AppCenter.ManagedTools
{
    /// <summary>
    /// 托管工具的全局消息
    /// </summary>
    public class ManagedToolGlobalMessenger : IManagedToolGlobalMessenger
    {
    }
}
