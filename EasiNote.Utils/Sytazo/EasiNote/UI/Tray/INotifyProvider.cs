using System;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.EasiNote.UI.Tray
{
    /// <summary>
    /// Cloud 的托盘及其窗口
    /// </summary>
    public interface INotifyProvider
    {
        /// <summary>
        /// 托盘是否已在启动之后初始化
        /// </summary>
        bool IsDelayInitialized { get; }

        IBizWindowProvider BizWindowProvider { get; }

        /// <summary>
        /// PC 上的课件主页窗口；未显示过时为 null
        /// </summary>
        Window? PcHubWindow { get; }

        /// <summary>
        /// 主窗口显示之前初始化托盘
        /// </summary>
        void InitTrayViewDelay();

        /// <summary>
        /// 显示 PC 的登录窗口，关闭之后调用 <paramref name="closeAction"/>
        /// </summary>
        void ShowPcLoginWindowWithCloseAction(Action closeAction);

        /// <summary>
        /// 隐藏会议平板上的窗口
        /// </summary>
        void HideIWBWindows();

        /// <summary>
        /// 退出整个程序：各 Shell 与 Cloud
        /// </summary>
        Task ShutdownAll();

        /// <summary>
        /// 显示切换账号的窗口（插入快捷登录的 U 盘时），<paramref name="data"/> 为 U 盘中的登录信息
        /// </summary>
        void ShowSwitchAccountWindow(object? data);
    }

    /// <summary>
    /// Cloud 的业务窗口
    /// </summary>
    public interface IBizWindowProvider
    {
        /// <summary>
        /// 编辑登录窗口；未显示过时为 null
        /// </summary>
        Window? EditingLoginWindow { get; }

        /// <summary>
        /// 显示 PC 的课件主页；<paramref name="silent"/> 时只创建不激活
        /// </summary>
        Task ShowEditingCloudWindowAsync(bool silent);
    }
}
