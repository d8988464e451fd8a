namespace Sytazo.EasiNote.UI.DesktopMode
{
    /// <summary>
    /// 桌面模式（授课时最小化为桌面工具），启动时登记到容器
    /// </summary>
    public interface IDesktopModeProvider
    {
    }

    /// <summary>
    /// 注重性能的桌面模式（不保留白板内容的截图）
    /// </summary>
    public class PerformanceDesktopMode
    {
    }

    public class DesktopModeProvider : IDesktopModeProvider
    {
        /// <summary>
        /// Needs a PerformanceDesktopMode, so the container must be able to build one.
        /// </summary>
        public DesktopModeProvider(PerformanceDesktopMode mode)
        {
        }
    }

    /// <summary>
    /// 桌面模式工具栏的视图模型
    /// </summary>
    public class DesktopModeViewModel
    {
    }
}
