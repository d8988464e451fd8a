namespace Sytazo.EasiNote.AppCenter.ManagedTools
{
    /// <summary>
    /// 托管工具（机构管理的应用中心工具）的全局消息，启动时登记到容器
    /// </summary>
    public interface IManagedToolGlobalMessenger
    {
    }
}
