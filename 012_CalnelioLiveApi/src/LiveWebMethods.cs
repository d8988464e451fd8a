namespace Calnelio.Live.Api;

/// <summary>
/// 直播房间页面交互方法定义
/// </summary>
public static class LiveWebMethods
{
    #region 网页委托客户端方法

    /// <summary>
    /// 更新系统资源是否已部署
    /// </summary>
    public const string NotifyUpdateEnvironmentDeployedStatus = "NotifyUpdateEnvironmentDeployedStatus";
    /// <summary>
    /// 更新直播状态
    /// </summary>
    public const string NotifyUpdateLiveState = "NotifyUpdateLiveState";
    /// <summary>
    /// 通知布局已经更改
    /// </summary>
    public const string NotifyLiveLayoutChanged = "NotifyLiveLayoutChanged";
    /// <summary>
    /// 通知变换状态发生变化
    /// </summary>
    public const string NotifyTransformationStateChanged = "NotifyTransformationStateChanged";
    /// <summary>
    /// 更新设备设置
    /// </summary>
    public const string NotifyUpdateDeviceSetting = "NotifyUpdateDeviceSetting";
    /// <summary>
    /// 更新上台用户音量状态
    /// </summary>
    public const string NotifyUpdateInteractionVolumeStatus = "NotifyUpdateInteractionVolumeStatus";
    /// <summary>
    /// 按钮点击回调
    /// </summary>
    public const string NotifyVideoInteractionButtonClicked = "NotifyVideoInteractionButtonClicked";

    /// <summary>
    /// 通知前端文档转换进度
    /// </summary>
    public const string NotifyUpdateDocumentConversionProgressAsync = "NotifyUpdateDocumentConversionProgressAsync";

    /// <summary>
    /// 摄像头工具栏状态发生变化
    /// </summary>
    public const string NotifyLiveFunctionEnabledStateChanged = "NotifyLiveFunctionEnabledStateChanged";
    #endregion
        
}
