using System;
using System.Windows;
using Sytazo.EasiNote.Web;

namespace Calnelio.Live.Api;

/// <summary>
/// 互动窗口
/// 窗口在有摄像头画面时是透明的
/// 无摄像头画面时显示一个固定的默认图片
/// </summary>
public interface IInteractionWindow
{
    /// <summary>
    /// 获取自身Window
    /// </summary>
    Window Self { get; }
        
    /// <summary>
    /// 获取主窗口
    /// </summary>
    Window Owner { get; }

    /// <summary>
    /// 窗口是否已经关闭
    /// </summary>
    bool IsClosed { get; }

    /// <summary>
    /// 距离屏幕顶部的distance，消费端的接口参数是top
    /// </summary>
    double Top { get; set; }

    /// <summary>
    /// 距离屏幕左边的distance，消费端的接口参数是Left
    /// </summary>
    double Left { get; set; }

    /// <summary>
    ///  窗口的width
    /// </summary>
    double Width { get; set; }

    /// <summary>
    ///  窗口的Height
    /// </summary>
    double Height { get; set; }

    /// <summary>
    /// Sizes after layout, which may differ from the requested Width and Height.
    /// </summary>
    double ActualWidth { get; }
    /// <summary>
    /// Reads as 0 before the window has been laid out.
    /// </summary>
    double ActualHeight { get; }
    /// <summary>
    /// The WPF visibility state; it differs from IsClosed, since a hidden window is not closed.
    /// </summary>
    bool IsVisible { get; }

    /// <summary>
    /// 窗口状态
    /// </summary>
    WindowState WindowState { get; set; } 
    
    /// <summary>
    /// 窗口关闭事件
    /// </summary>
    event EventHandler? Closed; 
    
    /// <summary>
    /// 窗口大小改变事件
    /// </summary>
    event SizeChangedEventHandler? SizeChanged;

    /// <summary>
    /// 窗口位置改变
    /// </summary>
    event EventHandler? LocationChanged;
    
    /// <summary>
    /// 获取窗口句柄
    /// </summary>
    /// <returns></returns>
    IntPtr GetWindowHandle();

    /// <summary>
    /// 转换指定UI元素的坐标点
    /// </summary>
    Point TranslatePoint(Point point, UIElement relativeTo);

    /// <summary>
    /// 获取指定坐标点相对于屏幕的绝对坐标
    /// </summary>
    Point PointToScreen(Point point);

    /// <summary>
    /// 用户是否已经关闭窗口
    /// </summary>
    bool IsIgnore { get; }

    /// <summary>
    /// 是否是远程控制的副屏
    /// </summary>
    bool IsViceDisplay { get; }

    /// <summary>
    /// 远程控制的副屏排序序号
    /// </summary>
    int ViceDisplayOrder { get; }
        
    /// <summary>
    /// 是否是当前用户自身窗口
    /// </summary>
    bool IsCurrentUser { get; }

    /// <summary>
    /// 窗口关联的用户类型
    /// </summary>
    InteractionUserType UserType { get; }

    /// <summary>
    /// 窗口关联用户的编号（1v8模式独有）
    /// </summary>
    int OrderNumber { get; set; }

    /// <summary>
    ///  窗口关联的InteractiveUid
    /// </summary>
    string InteractiveUid {get;set;}
    
    /// <summary>
    /// 麦克风峰值大小
    /// </summary>
    float MicrophonePeak { get; set; }

    /// <summary>
    /// Raised when an action in the window must be forwarded to the web page.
    /// </summary>
    event EventHandler<BrowserJsMethodCallbackEventArgs>? BrowserJsMethodCallback;

    /// <summary>
    /// 显示窗体
    /// </summary>
    void ShowWindow(ILiveWindow owner);

    /// <summary>
    /// 更新视图元素（通常是窗口内部元素状态更新）
    /// </summary>
    void UpdateView(InteractionWindowViewModel viewModel);

    /// <summary>
    /// 隐藏窗体
    /// </summary>
    void HideWindow();

    /// <summary>
    /// 忽略窗口
    /// </summary>
    void IgnoreWindow();

    /// <summary>
    /// 彻底关闭窗体
    /// </summary>
    void CloseWindow();
}
