using System.Reflection;

namespace Sytazo.EasiNote.UI.WebContent;

/// <summary>
/// 提供给网页 js 调用的客户端方法的基类：网页按方法名调用子类中参数为一个字符串、返回 <see cref="Task{String}"/> 的公开方法
/// </summary>
public abstract class BrowserCallback
{
    /// <summary>
    /// 调用名为 <paramref name="methodName"/> 的方法，返回它给网页的结果；没有这个方法时返回 null
    /// </summary>
    public Task<string?> InvokeAsync(string methodName, string? jsonRequest)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, [typeof(string)]);
        if (method is null || !typeof(Task<string?>).IsAssignableFrom(method.ReturnType))
        {
            return Task.FromResult<string?>(null);
        }

        return (Task<string?>)method.Invoke(this, [jsonRequest ?? string.Empty])!;
    }
}
