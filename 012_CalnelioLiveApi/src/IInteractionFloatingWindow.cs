using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Sytazo.EasiNote.Web;

namespace Calnelio.Live.Api;

/// <summary>
/// 互动窗口Gif特效浮窗
/// </summary>
public interface IInteractionFloatingWindow
{
    /// <summary>
    /// 昵称
    /// </summary>
    string NickName { get; }

    /// <summary>
    /// 是否静音状态
    /// </summary>
    bool IsMute { get; }

    /// <summary>
    /// 摄像头是否是关闭状态
    /// </summary>
    bool IsCameraMute { get; }

    /// <summary>
    /// 是否上台
    /// </summary>
    bool IsOnStage { get; }

    /// <summary>
    /// 浮窗是否打开
    /// </summary>
    bool IsOpen { get; set; }

    /// <summary>
    /// 浮窗是否关闭
    /// </summary>
    bool IsClosed { get; }

    /// <summary>
    /// TranslateTransform的属性开关
    /// </summary>
    bool IsTranslateTransformEnabled { get; set; }

    /// <summary>
    /// 浮窗对应的窗体
    /// </summary>
    IInteractionWindow TargetWindow { get; }

    /// <summary>
    /// 控制显示浮窗渐变层的条件
    /// <see cref="Visibility.Visible"/>可以展示
    /// <see cref="Visibility.Collapsed"/>不可以展示
    /// </summary>
    Visibility GradientVisibility { get; set; }
    /// <summary>
    /// Shows or hides the hint text whose wording is chosen by LimitType.
    /// </summary>
    Visibility LimitHintVisibility { get; set; }

    /// <summary>
    /// 设置提示文本
    /// </summary>
    LimitType LimitType { get; set; }
    /// <summary>
    /// Raised for actions that must be passed on to the web page.
    /// </summary>
    event EventHandler<BrowserJsMethodCallbackEventArgs>? BrowserJsMethodCallback;

    /// <summary>
    /// TranslateTransform拖动开始
    /// </summary>
    event DragStartedEventHandler? TranslateTransformStart;

    /// <summary>
    /// TranslateTransform拖动中
    /// </summary>
    event EventHandler<DragDeltaEventArgs>? TranslateTransformDelta;

    /// <summary>
    /// TranslateTransform拖动结束
    /// </summary>
    event DragCompletedEventHandler? TranslateTransformCompleted;

    /// <summary>
    /// TranslateTransform 双击事件
    /// </summary>
    event EventHandler? TranslateTransformDoubleClick;

    /// <summary>
    /// 上下台状态改变
    /// </summary>
    event EventHandler? StageStateChanged;

    /// <summary>
    /// 麦克风峰值大小，0-1
    /// </summary>
    float MicrophonePeak { get; set; }

    /// <summary>
    /// Same signature as the WPF FrameworkElement method, so a WPF element can implement it
    /// directly.
    /// </summary>
    BindingExpressionBase SetBinding(DependencyProperty dp, BindingBase binding);

    /// <summary>
    /// Refreshes the window's nickname, mute, camera and stage state from the view model.
    /// </summary>
    void UpdateView(InteractionWindowViewModel viewModel);
}
