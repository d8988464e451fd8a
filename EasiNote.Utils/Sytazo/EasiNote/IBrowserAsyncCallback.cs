namespace Sytazo.EasiNote;

/// <summary>
/// 提供给网页 js 异步调用的客户端方法集合：网页按方法名调用实现类的公开方法。
/// </summary>
public interface IBrowserAsyncCallback
{
}
