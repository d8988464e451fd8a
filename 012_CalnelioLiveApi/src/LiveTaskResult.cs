namespace Calnelio.Live.Api;

/// <summary>
/// 直播任务结果
/// </summary>
public class LiveTaskResult
{
#pragma warning disable CS8618
    /// <summary>
    /// This constructor yields a Success result with an empty message. Nullable warnings are
    /// silenced around it.
    /// </summary>
    private LiveTaskResult()
        : this(LiveTaskResultCode.Success, string.Empty)
    {
    }
#pragma warning restore CS8618

    /// <summary>
    /// 构造直播任务结果
    /// </summary>
    /// <param name="errorCode">错误码</param>
    /// <param name="message">错误消息</param>
    public LiveTaskResult(LiveTaskResultCode errorCode, string? message = null)
    {
        ResultCode = errorCode;
        // Message is never null: a null argument becomes an empty string.
        Message = message ?? string.Empty;
    }

    /// <summary>
    /// 按是否成功构造直播任务结果，失败为 <see cref="LiveTaskResultCode.Failed"/>
    /// </summary>
    public LiveTaskResult(bool isSuccessful)
        : this(isSuccessful ? LiveTaskResultCode.Success : LiveTaskResultCode.Failed)
    {
    }

    /// <summary>
    /// DLL的错误码
    /// </summary>
    public int ErrorCode => (int)ResultCode;

    /// <summary>
    /// 是否成功
    /// </summary>
    public bool IsSuccessful => ResultCode == LiveTaskResultCode.Success;

    /// <summary>
    /// 错误消息
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// 业务错误码
    /// </summary>
    public int BusinessCode { get; set; }

    /// <summary>
    /// 结果码
    /// </summary>
    public LiveTaskResultCode ResultCode { get; set; }

    /// <summary>
    /// 业务数据
    /// </summary>
    public object? BusinessData { get; set; }
}

/// <summary>
/// 直播任务结果
/// </summary>
/// <typeparam name="T">任务业务数据的类型</typeparam>
public class LiveTaskResult<T> : LiveTaskResult where T : class
{
    /// <summary>
    /// 构造直播任务结果
    /// </summary>
    /// <param name="errorCode">错误码</param>
    /// <param name="message">错误消息</param>
    public LiveTaskResult(LiveTaskResultCode errorCode, string? message = null) : base(errorCode, message)
    {
    }

    /// <summary>
    /// 业务数据
    /// </summary>
    public new T? BusinessData
    {
        // The `as` cast returns null instead of throwing when the shared slot holds an object that
        // is not a T, for example one assigned through the base property.
        get => base.BusinessData as T;
        // Both properties write to the single base slot, so the base and generic views always see
        // the same object.
        set => base.BusinessData = value;
    }
}

/// <summary>
/// 直播任务结果扩展
/// </summary>
public static class LiveTaskResultExtension
{
    /// <summary>
    /// 将直播任务结果转换为泛型的直播任务结果
    /// </summary>
    /// <param name="result">直播任务结果</param>
    /// <typeparam name="T">任务业务数据的类型</typeparam>
    /// <returns>泛型的直播任务结果</returns>
    public static LiveTaskResult<T> ToLiveTaskResult<T>(this LiveTaskResult result) where T : class
    {
        // Only ResultCode and Message carry over. The new result starts with BusinessCode 0 and
        // null BusinessData, whatever the source held.
        return new LiveTaskResult<T>(result.ResultCode, result.Message);
    }
}
