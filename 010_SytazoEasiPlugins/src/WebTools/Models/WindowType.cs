namespace Sytazo.EasiPlugins.WebTools.Models;

/// <summary>
/// How a web tool is shown. OuterBrowser opens it outside the app.
/// </summary>
public enum WindowType
{
    /// <summary>
    ///     窗口模式。
    /// </summary>
    Window = 0,

    /// <summary>
    ///     全屏模式。
    /// </summary>
    FullScreen = 1,

    /// <summary>
    ///     外部浏览器的模式。
    /// </summary>
    OuterBrowser = 2
}
