using Sytazo.Composition;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;

namespace Sytazo.EasiNote.Business.Shell.StateManager
{
    /// <summary>
    /// Shell 所知的 Cloud 的状态
    /// </summary>
    public class ShellStateManager
    {
        /// <summary>
        /// Cloud 最近一次广播的稳定状态；还没有收到时为 null
        /// </summary>
        public ProcessStableState? CloudStableState { get; set; }
    }

    /// <summary>
    /// 建立 Shell 的状态管理，登记到容器
    /// </summary>
    public static class ShellStateManagerBuilder
    {
        public static void Build() => Container.Current.LazySet<ShellStateManager>();
    }
}
