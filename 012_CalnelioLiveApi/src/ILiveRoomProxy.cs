using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Web;
using EasiNote.DocumentConversion;
using EasiNote.IndependentUpload.Business;
using System.Collections.Generic;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播房间代理接口
/// </summary>
public interface ILiveRoomProxy : IDisposable
{
    /// <summary>
    /// 直播房间ClassId
    /// </summary>
    string ClassId { get; }

    /// <summary>
    /// 直播房间界面
    /// </summary>
    ILiveWindow LiveWindow { get; }

    /// <summary>
    /// 直播服务
    /// </summary>
    ICalnelioLiveServer CalnelioLiveServer { get; }

    #region 客户端环境检测

    /// <summary>
    /// 获取互动直播模块可用性
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult<ClientModulesUsabilityData>> GetClientModulesUsabilityAsync(GetClientModulesUsabilityArgument argument);
    #endregion

    #region 直播业务

    /// <summary>
    /// 最小化直播窗口
    /// </summary>
    void MinimizeLiveWindow();

    /// <summary>
    /// 关闭直播窗口
    /// </summary>
    void CloseLiveWindow();

    /// <summary>
    /// 打开反馈窗口
    /// </summary>
    void OpenFeedbackWindow();

    /// <summary>
    /// 保存二维码图片
    /// </summary>
    void SaveQrImage(Base64 base64);

    /// <summary>
    /// 切换网页TabItem标签
    /// </summary>
    void SwitchTabItem(SwitchTabItemInfo  switchTabItemInfo);

    /// <summary>
    /// 获取运行环境初始化状态
    /// </summary>
    Task<LiveTaskResult<EnvironmentDeployedStatusData>> GetEnvironmentDeployedStatusAsync();

    /// <summary>
    /// 客户端网络异常时调用【通知客户端初始化环境】按钮手动触发环境初始化
    /// </summary>
    void RetryEnvironmentDeployed();

    /// <summary>
    /// 获取网络连接状态
    /// </summary>
    Task<LiveTaskResult> GetConnectStateAsync();

    /// <summary>
    /// 初始化引擎
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> InitEngineAsync(InitEngineArgument argument);

    /// <summary>
    /// 开始直播
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task<LiveTaskResult> StartLiveAsync(StartLiveArgument argument);

    /// <summary>
    /// 停止直播
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<StopLiveData>> StopLiveAsync();

    /// <summary>
    /// IM通信失败
    /// </summary>
    /// <param name="argument"></param>
    void IMCommunicationFailed(ImCommunicationFailedArgument argument);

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

    /// <summary>
    /// 更新布局效果
    /// </summary>
    /// <param name="layoutConfig"></param>
    void UpdateLiveLayout(LiveLayoutConfig layoutConfig);

    /// <summary>
    /// 重置直播布局
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    Task<LiveTaskResult> ResetLiveLayoutAsync(InteractionWindowResetInfo info);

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
    #endregion

    #region 设备相关业务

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
    /// 获取音频设备的音量大小 
    /// </summary>
    /// <param name="argument">麦克风或扬声器设备参数</param>
    LiveTaskResult<AudioDevicePeaksInfo> GetAudioDevicePeaks(GeneralDeviceArgument argument);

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

    /// <summary>
    /// 开始播放测试音频
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    Task StartPlayTestAudioAsync(GeneralDeviceArgument argument);

    /// <summary>
    /// 停止播放测试音频
    /// </summary>
    void StopPlayTestAudio();
    #endregion

    /// <summary>
    /// Fetches usage or consumption information for the current room.
    /// </summary>
    Task<LiveTaskResult<LiveConsumptionInfo>> GetConsumptionInfoAsync();

    /// <summary>
    /// 更新上台用户信息
    /// </summary>
    /// <param name="userChangedInfo"></param>
    /// <returns></returns>
    Task<LiveTaskResult> UpdateInteractionUsersAsync(InteractionUserChangedInfo userChangedInfo);

    #region 打开互动窗口

    /// <summary>
    /// 打开视频互动用户窗口
    /// </summary>
    /// <param name="viewModel"></param>
    void ShowVideoInteractionWindow(InteractionWindowViewModel viewModel);

    /// <summary>
    /// 关闭视频互动窗口
    /// </summary>
    /// <param name="userInfo"></param>
    void CloseVideoInteractionWindow(UserInfo userInfo);
    #endregion

    #region 文件上传接口
    /// <summary>
    /// 开始上传回放文件
    /// </summary>
    /// <param name="playbackArgs"></param>
    /// <returns></returns>
    Task<LiveTaskResult<LivePlaybackTotalTime>> StartUploadPlaybackAsync(LivePlaybackArgsData playbackArgs);

    /// <summary>
    /// 取消上传回放文件
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> CancelUploadPlaybackAsync();


    /// <summary>
    /// 获取上传的进度
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<LivePlaybackUploadProgress>> GetUploadProgressAsync();

    /// <summary>
    /// 打开文件对话框
    /// </summary>
    Task<ReturnValue<OpenLocalFileDialogResult>> OpenFileDialogAsync(OpenLocalFileDialogArgument argument);

    /// <summary>
    /// Returns a ReturnValue rather than a LiveTaskResult, so callers map results differently here
    /// than for the live methods.
    /// </summary>
    Task<ReturnValue<LocalFileUploadResult>> UploadFileAsync(LocalFileUploadArgument argument);

    /// <summary>
    /// Synchronous despite the Async suffix; it returns the cancel result directly.
    /// </summary>
    ReturnValue CancelUploadFileAsync(LocalFileCancelUploadArgument argument);
    #endregion

    #region 文档转换

    /// <summary>
    /// Synchronous despite the Async suffix; it returns the conversion request result at once
    /// rather than a Task.
    /// </summary>
    ReturnValue<ConvertDocumentResponseData> ConvertDocumentAsync(ConvertDocumentRequestArgument requestArgument);

    /// <summary>
    /// Synchronous lookup of the progress for one document conversion.
    /// </summary>
    ReturnValue<ConversionProgressData> GetDocumentConversionProgressAsync(ConvertProgressRequestArgument requestArgument);

    /// <summary>
    /// Synchronous; it returns the progress for every document conversion.
    /// </summary>
    ReturnValue<IList<ConversionProgressData>> GetAllDocumentConversionProgressAsync();

    #endregion
}
