namespace Sytazo.EasiPlugins.WebTools;

/// <summary>
/// Tells how a window content length value is measured.
/// </summary>
public enum WindowContentLengthUnit
{
    /// <summary>
    ///     像素。
    /// </summary>
    EffectivePixel = 0,

    /// <summary>
    ///     百分比，相对于当前窗口。
    /// </summary>
    PercentageToCurrentWindow = 1,

    /// <summary>
    ///     百分比，相对于屏幕。
    /// </summary>
    PercentageToCurrentScreen = 2
}
