/*
 * For a WPF window, finds the first screen other than the one holding the window's handle, falling
 * back to that same screen. Returns the screen's full bounds or its working area, in pixels or in
 * WPF units.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Screen = System.Windows.Forms.Screen;

namespace EasiNote.DoubleScreen;

/// <summary>
/// 窗口所在屏幕以外的屏幕（副屏）
/// </summary>
public static class WindowScreenExtensions
{
    /// <summary>
    /// 获取窗口所在屏幕以外的第一个屏幕的区域；只有一个屏幕时为窗口所在的屏幕
    /// </summary>
    /// <param name="window">窗口</param>
    /// <param name="isFullBounds">true 为整个屏幕，false 为去掉任务栏的工作区</param>
    /// <param name="isDeviceIndependent">true 换算为 WPF 的设备无关单位，false 为像素</param>
    public static Rect GetOtherUsableScreenRect(this Window window, bool isFullBounds, bool isDeviceIndependent)
    {
        var current = Screen.FromHandle(new WindowInteropHelper(window).Handle);
        // Screens are compared by DeviceName. With a single screen nothing matches, so the current
        // screen is used.
        var screen = Screen.AllScreens.FirstOrDefault(x => x.DeviceName != current.DeviceName) ?? current;
        var area = isFullBounds ? screen.Bounds : screen.WorkingArea;
        var rect = new Rect(area.X, area.Y, area.Width, area.Height);
        if (isDeviceIndependent && PresentationSource.FromVisual(window)?.CompositionTarget is { } target)
        {
            // TransformFromDevice divides by the DPI scale, so 3840 pixels at 200% become 1920
            // units. Without a presentation source the rect stays in pixels.
            rect.Transform(target.TransformFromDevice);
        }

        return rect;
    }
}
