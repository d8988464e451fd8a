namespace Sytazo.EasiNote.AppCenterCore.ManagedTools
{
    /// <summary>
    /// 应用中心托管的工具（由学校或机构管理哪些工具可用）
    /// </summary>
    public class ManagedToolsFactory
    {
        public static ManagedToolsFactory Instance { get; } = new ManagedToolsFactory();

        /// <summary>
        /// 托管工具的全局消息；<see cref="SetInitialize"/> 之前为 null
        /// </summary>
        public AppCenter.ManagedTools.IManagedToolGlobalMessenger? Messenger { get; private set; }

        /// <summary>
        /// 托管工具的全局消息登记到容器之后调用
        /// </summary>
        public void SetInitialize() => Messenger = Composition.Container.Current.Get<AppCenter.ManagedTools.IManagedToolGlobalMessenger>();

        /// <summary>
        /// 托管工具的可用性
        /// </summary>
        public ManagedToolsAvailableProvider AvailableProvider { get; } = new ManagedToolsAvailableProvider();
    }

    /// <summary>
    /// 按托管工具的列表判断工具是否可用、可见；不是托管工具时返回 null（不干预）。
    /// 托管工具的列表来自应用中心的服务器，不在此仓库中：没有工具被托管，总是返回 null
    /// </summary>
    public class ManagedToolsAvailableProvider
    {
        /// <summary>
        /// 安装在 <paramref name="installFolder"/> 的工具是否可用；不可用时 <paramref name="failedReason"/> 给出原因
        /// </summary>
        public bool? CheckAvailableByInstallFolder(string installFolder, ref string? failedReason) => null;

        /// <summary>
        /// 资源 Id 为 <paramref name="resourceId"/> 的工具是否对当前用户可见
        /// </summary>
        public bool? CheckVisibilityByResourceId(string resourceId) => null;

        /// <summary>
        /// 安装在 <paramref name="installFolder"/> 的工具是否可见（未登录时）
        /// </summary>
        public bool? CheckVisibilityByInstallFolder(string installFolder) => null;
    }
}
