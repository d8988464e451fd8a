using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.EasiNote.UI.ShellCore
{
    /// <summary>
    /// Shell 的编辑窗口与授课窗口
    /// </summary>
    public interface IShellUIProvider
    {
        /// <summary>
        /// 授课窗口；第一次取时创建
        /// </summary>
        Window DisplayWindow { get; }

        /// <summary>
        /// 授课窗口是否已创建
        /// </summary>
        bool IsDisplayWindowInitialized { get; }

        /// <summary>
        /// 编辑窗口
        /// </summary>
        Window EditWindow { get; }

        /// <summary>
        /// 编辑窗口是否已加载
        /// </summary>
        bool IsEditWindowLoaded { get; }

        /// <summary>
        /// 创建（或取得已创建的）编辑窗口
        /// </summary>
        Task<Window> BuildEditWindow();
    }
}
