namespace Sytazo.EasiPlugins.WebTools;

/// <summary>
/// Tells which corners of a window can be dragged to resize it.
/// </summary>
public enum WindowResizeDirection
{
    /// <summary>
    ///     从右下角调整大小。
    /// </summary>
    BottomRight,

    /// <summary>
    ///     从左上角和右下角调整大小。
    /// </summary>
    TopLeftBottomRight
}
