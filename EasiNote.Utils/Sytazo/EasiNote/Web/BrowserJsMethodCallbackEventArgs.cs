namespace Sytazo.EasiNote.Web;

/// <summary>
/// 请求调用网页 js 方法的事件参数
/// </summary>
public class BrowserJsMethodCallbackEventArgs : EventArgs
{
    /// <summary>
    /// 构造调用网页 js 方法的事件参数
    /// </summary>
    /// <param name="methodName">js 方法名</param>
    /// <param name="methodArgs">js 方法参数（通常为 JSON），为 null 时不带参数调用</param>
    public BrowserJsMethodCallbackEventArgs(string methodName, string? methodArgs)
    {
        MethodName = methodName;
        MethodArgs = methodArgs;
    }

    /// <summary>
    /// js 方法名
    /// </summary>
    public string MethodName { get; }

    /// <summary>
    /// js 方法参数
    /// </summary>
    public string? MethodArgs { get; }
}
