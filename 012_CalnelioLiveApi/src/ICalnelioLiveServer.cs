using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播引擎服务
/// </summary>
public interface ICalnelioLiveServer
{
    /// <summary>
    /// 与房间外进行交互。
    /// </summary>
    event EventHandler<BrowserJsMethodCallbackEventArgs> BrowserJsMethodCallback;

    /// <summary>
    /// 推拉流网络状态更改
    /// </summary>              
    event EventHandler<UpdateLiveStatusInfo> LiveNetworkStatusChanged;

    /// <summary>
    /// 拼接流属性更改
    /// </summary>
    event EventHandler<IList<StitchInfo>> StitchStreamChanged;
        
    /// <summary>
    /// 上台用户语音状态改变
    /// </summary>
    event EventHandler<UpdateInteractionVolumeStatusInfo> InteractionUserVolumeStatusChanged;

    #region 环境检测

    /// <summary>
    /// 获取环境检测状态
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<EnvironmentDeployedStatusData>> GetEnvironmentDeployedStatusAsync();

    /// <summary>
    /// 重试环境检测
    /// </summary>
    void RetryEnvironmentDeployed();

    /// <summary>
    /// 获取网络连接状态
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> GetConnectStateAsync();
    #endregion

    #region 直播\推流

    /// <summary>
    /// 初始化引擎
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> InitEngineAsync(InitEngineArgument argument, string classId, string userId, IList<LiveUserInfo> userInfos);

    /// <summary>
    /// 开始直播
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> StartLiveAsync(StartLiveArgument argument);

    /// <summary>
    /// 结束直播
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> StopLiveAsync();

    /// <summary>
    /// 设置直播推流配置
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> SetLiveStreamConfigAsync(LiveStreamConfig argument);

    /// <summary>
    /// 设置直播功能使用状态
    /// </summary>
    /// <param name="enabledState"></param>
    /// <returns></returns>
    Task<LiveTaskResult> SetLiveFunctionEnabledStateAsync(LiveFunctionEnabledState enabledState);

    #endregion
    #region 设备

    /// <summary>
    /// 获取设备列表
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult<DeviceCollection>> GetDeviceListAsync(GetDeviceListArgument argument);

    /// <summary>
    /// 切换设备
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> ChangeDeviceAsync(GeneralDeviceArgument argument);

    /// <summary>
    /// 设备可用性校验
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> CheckDeviceAvailabilityAsync(GeneralDeviceArgument argument);

    /// <summary>
    /// 获取当前设备设置
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult<LiveDeviceSettingInfo>> GetDeviceSettingAsync(GeneralDeviceArgument argument);

    /// <summary>
    /// 设置当前设备信息
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    Task<LiveTaskResult> SetDeviceSettingAsync(SetDeviceSettingArgument info);

    /// <summary>
    /// 开始设备测试
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> StartDeviceTestAsync(DeviceTestArgument argument);

    /// <summary>
    /// 停止设备测试
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> StopDeviceTestAsync();
    #endregion

    /// <summary>
    /// 更新上台用户信息
    /// </summary>
    /// <param name="userChangedInfo"></param>
    /// <returns></returns>
    Task<LiveTaskResult> UpdateInteractionUsersAsync(InteractionUserChangedInfo userChangedInfo);

    /// <summary>
    /// 调整互动窗口的大小及位置
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<IList<StitchInfo>>> ResizeInteractionWindowAsync(InteractionWindowResizeInfo data);

    /// <summary>
    /// 重置互动窗口的大小及位置
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<IList<StitchInfo>>> ResetInteractionWindowAsync(InteractionWindowResetInfo data);

    /// <summary>
    /// 改变交互窗影子窗口渲染状态
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> ChangeInteractiveWindowRenderStateAsync(InteractiveWindowRenderInfo data);

    /// <summary>
    /// 设置直播分辨率
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    Task<LiveTaskResult> SetLiveResolutionAsync(LiveResolutionConfig config);

    /// <summary>
    /// 设置数据上报配置
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    Task<LiveTaskResult> SetDataReportConfigAsync(DataReportConfig config);

    /// <summary>
    /// 通知引擎上课进度条退出了
    /// </summary>
    void NotifyLiveProgressExit();
}
