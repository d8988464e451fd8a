namespace Sytazo.EasiNote.Web;

/// <summary>
/// 业务调用的返回值
/// </summary>
public class ReturnValue
{
    /// <summary>
    /// 错误码，0 表示成功
    /// </summary>
    public int ErrorCode { get; set; }

    /// <summary>
    /// 业务错误码
    /// </summary>
    public int BusinessCode { get; set; }

    /// <summary>
    /// 是否成功（错误码为 0）
    /// </summary>
    public bool IsSuccessful => ErrorCode == 0;

    /// <summary>
    /// 错误消息
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    /// 返回的数据
    /// </summary>
    public object? Data { get; set; }
}

/// <summary>
/// 带数据类型的业务调用返回值
/// </summary>
/// <typeparam name="T">数据的类型</typeparam>
public class ReturnValue<T> : ReturnValue
{
    /// <summary>
    /// 返回的数据；基类中存放的不是 <typeparamref name="T"/> 时为默认值
    /// </summary>
    public new T? Data
    {
        get => base.Data is T data ? data : default;
        set => base.Data = value;
    }
}
