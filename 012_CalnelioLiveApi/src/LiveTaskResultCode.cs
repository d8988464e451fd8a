using System.Diagnostics.CodeAnalysis;

namespace Calnelio.Live.Api;

/// <summary>
/// 任务结果状态码
/// </summary>
public enum LiveTaskResultCode
{
    /// <summary>
    /// 操作成功
    /// </summary>
    Success = 0,

    /// <summary>
    /// 操作成功（其他版本的写法，与 <see cref="Success"/> 同值）
    /// </summary>
    Succeed = Success,
    Successful = Success,
    None = Success,

    /// <summary>
    /// 未处理异常（操作失败）
    /// </summary>
    Failed = 1,

    /// <summary>
    /// 操作失败（其他版本的写法，与 <see cref="Failed"/> 同值）：业务返回失败、调用出错、获取或设置设备失败、进度无效
    /// </summary>
    Fail = Failed,
    OperationFailed = Failed,
    BusinessFailed = Failed,
    InvokeError = Failed,
    GetDeviceSettingFailed = Failed,
    NonNegativeError = Failed,

    /// <summary>
    /// 操作异常取消（由远端发起取消请求）
    /// </summary>
    CancellationRequested = 10,

    /// <summary>
    /// 获取窗口句柄失败
    /// </summary>
    GetWindowHandleFailed = 20,

    /// <summary>
    /// 无效数据
    /// </summary>
    InvalidData = 30,

    /// <summary>
    /// 参数无效、设备类型不支持（其他版本的写法，与 <see cref="InvalidData"/> 同值）
    /// </summary>
    ParamsError = InvalidData,
    InvalidTaskArgument = InvalidData,
    NotSupportedDeviceType = InvalidData,

    /// <summary>
    /// 已处理的异常（程序有预期的异常已经处理，这属于没有想到的异常）
    /// </summary>
    ExceptionFailed = 40,

    /// <summary>
    /// 已捕获的异常（其他版本的写法）
    /// </summary>
    OtherError = ExceptionFailed,

    /// <summary>
    /// 非法调用（不符合当前状态转换的接口调用）
    /// </summary>
    InvalidCall = 50,

    /// <summary>
    /// 非法调用（其他版本的写法）
    /// </summary>
    InvalidInvoke = InvalidCall,

    /// <summary>
    /// 重复调用（针对某类可重复调用的接口，但已经完成该接口的功能时重复调用）
    /// </summary>
    RepeatCall = 51,

    /// <summary>
    /// 重复调用（其他版本的写法）
    /// </summary>
    RepeatedInvoke = RepeatCall,

    /// <summary>
    /// 绑定连接直播服务器异常
    /// </summary>
    BindingConnectionFailed = 100,

    /// <summary>
    /// 绑定连接直播服务器异常（其他版本的写法）
    /// </summary>
    CommunicationBindingFailed = BindingConnectionFailed,

    /// <summary>
    /// 异常通讯（引擎监听到角色失联、无响应、程序异常）
    /// </summary>
    AbnormalCommunication = 101,

    /// <summary>
    /// 请求直播服务器失败，未得到业务回复（其他版本的写法）
    /// </summary>
    RequestFailed = AbnormalCommunication,

    /// <summary>
    /// 发送了消息但超时了
    /// </summary>
    TimeOut = 103,

    /// <summary>
    /// 请求超时（其他版本的写法）
    /// </summary>
    RequestTimeout = TimeOut,

    /// <summary>
    /// 进程正常返回，但是返回的数据为空
    /// </summary>
    MessageIsNull = 104,

    /// <summary>
    /// 进度条不存在，关掉了进度条
    /// </summary>
    LiveProgressNotExist = 105,

    /// <summary>
    /// 网络通讯失败（HTTP Response Status Code is not 200）
    /// </summary>
    SuccessfulResponse = 106, // 对应 RemoteLiveError.SuccessfulResponse
    /// <summary>
    /// 加入频道失败
    /// </summary>
    ConnectFailed = 139 // 对应 RemoteLiveError.ConnectFailed
}
