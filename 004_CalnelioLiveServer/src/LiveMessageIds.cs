namespace Calnelio.Live.Server;

/// <summary>
/// 消息类型定义
/// </summary>
internal static class LiveMessageIds
{
	/// <summary>
	/// 获取服务连接状态
	/// </summary>
	public const string GetConnectStateAsync = nameof(GetConnectStateAsync);

	/// <summary>
	/// 设置直播间信息
	/// </summary>
	public const string SetLiveInfoAsync = nameof(SetLiveInfoAsync);

	/// <summary>
	/// 初始化直播引擎，一般在授权成功后调用
	/// </summary>
	public const string InitEngineAsync = nameof(InitEngineAsync);

	/// <summary>
	/// 开播
	/// </summary>
	public const string StartLiveAsync = nameof(StartLiveAsync);

	/// <summary>
	/// 结束直播
	/// </summary>
	public const string StopLiveAsync = nameof(StopLiveAsync);

	/// <summary>
	/// 更新直播状态
	/// </summary>
	public const string UpdateLiveState = nameof(UpdateLiveState);

	/// <summary>
	/// 更新直播推流配置
	/// </summary>
	public const string SetLiveStreamConfigAsync = nameof(SetLiveStreamConfigAsync);

	/// <summary>
	/// 设置直播功能开关
	/// </summary>
	public const string SetLiveFunctionEnabledStateAsync = nameof(SetLiveFunctionEnabledStateAsync);

	/// <summary>
	/// 获取直播设备列表
	/// </summary>
	public const string GetDeviceListAsync = nameof(GetDeviceListAsync);

	/// <summary>
	/// 切换设备
	/// </summary>
	public const string ChangeDeviceAsync = nameof(ChangeDeviceAsync);

	/// <summary>
	/// 检查设备的可用性
	/// </summary>
	public const string CheckDeviceAvailabilityAsync = nameof(CheckDeviceAvailabilityAsync);

	/// <summary>
	/// 读取设备配置
	/// </summary>
	public const string GetDeviceSettingAsync = nameof(GetDeviceSettingAsync);

	/// <summary>
	/// 设置设备配置
	/// </summary>
	public const string SetDeviceSettingAsync = nameof(SetDeviceSettingAsync);

	/// <summary>
	/// 开始设备音量检测
	/// </summary>
	public const string StartDeviceTestAsync = nameof(StartDeviceTestAsync);

	/// <summary>
	/// 停止设备音量检测
	/// </summary>
	public const string StopDeviceTestAsync = nameof(StopDeviceTestAsync);

	/// <summary>
	/// 更新连麦用户列表
	/// </summary>
	public const string UpdateInteractionUsersAsync = nameof(UpdateInteractionUsersAsync);

	/// <summary>
	/// 更新连麦用户音量状态
	/// </summary>
	public const string UpdateInteractionVolumeStatus = nameof(UpdateInteractionVolumeStatus);

	/// <summary>
	/// 语音模式下拼接内容变化
	/// </summary>
	public const string StitchStreamChanged = nameof(StitchStreamChanged);

	/// <summary>
	/// 调整视频连麦窗体大小
	/// </summary>
	public const string ResizeInteractionWindowAsync = nameof(ResizeInteractionWindowAsync);

	/// <summary>
	/// 恢复视频连麦窗体原始大小
	/// </summary>
	public const string ResetInteractionWindowAsync = nameof(ResetInteractionWindowAsync);

	/// <summary>
	/// 切换视频连麦成员音视频状态
	/// </summary>
	public const string ChangeInteractiveWindowRenderStateAsync = nameof(ChangeInteractiveWindowRenderStateAsync);

	/// <summary>
	/// 修改直播分辨率
	/// </summary>
	public const string SetLiveResolutionAsync = nameof(SetLiveResolutionAsync);

	/// <summary>
	/// 设置数据报备接口，目前用于获取token信息
	/// </summary>
	public const string SetDataReportConfigAsync = nameof(SetDataReportConfigAsync);

	/// <summary>
	/// 通知当前直播进程已退出
	/// </summary>
	public const string NotifyLiveProgressExit = nameof(NotifyLiveProgressExit);
}
