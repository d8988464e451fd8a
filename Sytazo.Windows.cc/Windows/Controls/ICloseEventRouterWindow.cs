using System.Threading.Tasks;

namespace Sytazo.Windows.Controls
{
    /// <summary>
    /// 自行处理关闭按钮点击的窗口（例如先询问再关闭）
    /// </summary>
    public interface ICloseEventRouterWindow
    {
        /// <summary>
        /// 处理一次关闭按钮点击
        /// </summary>
        Task ClickCloseAsync();
    }
}
