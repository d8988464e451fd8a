/*
 * Declares the methods the client exposes to the live web page in hybrid mode, on top of
 * IBrowserAsyncCallback. Every method takes one string, JSON for all but SaveQrImage, and
 * completes with a string reply. Most names match members of ILiveRoomProxy, which take typed
 * arguments and return typed results or nothing. A few differ only by the Async suffix.
 */
using Sytazo.EasiNote;

namespace Calnelio.Live.Api;

/// <summary>
/// 混合模式时客户端需要给网页js提供的方法
/// </summary>
public interface ILiveBrowserCallback : IBrowserAsyncCallback
{
    /// <summary>
    /// Matches ILiveRoomProxy.GetClientModulesUsabilityAsync, whose result wraps
    /// ClientModulesUsabilityData.
    /// </summary>
    Task<string> GetClientModulesUsabilityAsync(string jsonRequest);
    Task<string> MinimizeLiveWindow(string jsonRequest);
    Task<string> CloseLiveWindow(string jsonRequest);
    Task<string> OpenFeedbackWindow(string jsonRequest);
    /// <summary>
    /// Unlike its neighbours, the argument is named base64 rather than jsonRequest; the proxy
    /// counterpart takes a Base64 value.
    /// </summary>
    Task<string> SaveQrImage(string base64);
    Task<string> SwitchTabItem(string jsonRequest);
    Task<string> GetEnvironmentDeployedStatusAsync(string jsonRequest);
    /// <summary>
    /// ILiveRoomProxy.RetryEnvironmentDeployed returns nothing, yet the page still receives a
    /// string reply here.
    /// </summary>
    Task<string> RetryEnvironmentDeployed(string jsonRequest);
    Task<string> GetConnectStateAsync(string jsonRequest);
    Task<string> InitEngineAsync(string jsonRequest);
    Task<string> StartLiveAsync(string jsonRequest);
    Task<string> StopLiveAsync(string jsonRequest);
    Task<string> IMCommunicationFailed(string jsonRequest);
    Task<string> SetLiveStreamConfigAsync(string jsonRequest);
    Task<string> SetLiveFunctionEnabledStateAsync(string jsonRequest);
    Task<string> UpdateLiveLayout(string jsonRequest);
    Task<string> ResetLiveLayoutAsync(string jsonRequest);
    Task<string> SetLiveResolutionAsync(string jsonRequest);
    Task<string> SetDataReportConfigAsync(string jsonRequest);
    Task<string> GetDeviceListAsync(string jsonRequest);
    Task<string> ChangeDeviceAsync(string jsonRequest);
    Task<string> CheckDeviceAvailabilityAsync(string jsonRequest);
    Task<string> GetDeviceSettingAsync(string jsonRequest);
    Task<string> SetDeviceSettingAsync(string jsonRequest);
    /// <summary>
    /// Named with Async here; the proxy counterpart GetAudioDevicePeaks is synchronous and takes a
    /// GeneralDeviceArgument.
    /// </summary>
    Task<string> GetAudioDevicePeaksAsync(string jsonRequest);
    Task<string> StartDeviceTestAsync(string jsonRequest);
    Task<string> StopDeviceTestAsync(string jsonRequest);
    /// <summary>
    /// The proxy counterparts are StartPlayTestAudioAsync and StopPlayTestAudio.
    /// </summary>
    Task<string> StartPlayTestAudio(string jsonRequest);
    Task<string> StopPlayTestAudio(string jsonRequest);
    Task<string> GetConsumptionInfoAsync(string jsonRequest);
    Task<string> UpdateInteractionUsersAsync(string jsonRequest);

    /// <summary>
    /// 显示互动窗口（房间管理员）
    /// </summary>
    /// <param name="jsonRequest"></param>
    /// <returns></returns>
    Task<string> ShowVideoInteractionWindow(string jsonRequest);
    /// <summary>
    /// 关闭互动窗口（房间管理员）
    /// </summary>
    /// <param name="jsonRequest"></param>
    /// <returns></returns>
    Task<string> CloseVideoInteractionWindow(string jsonRequest);
    /// <summary>
    /// These three upload methods share their names with both ILiveRoomProxy and IPlaybackServer.
    /// </summary>
    Task<string> StartUploadPlaybackAsync(string jsonRequest);
    Task<string> CancelUploadPlaybackAsync(string jsonRequest);
    Task<string> GetUploadProgressAsync(string jsonRequest);
    /// <summary>
    /// 打开系统文件对话框
    /// </summary>
    /// <param name="jsonRequest"></param>
    /// <returns></returns>
    Task<string> OpenFileDialogAsync(string jsonRequest);
    /// <summary>
    /// 上传转换任务可能用到的资源到端点文件服务器
    /// </summary>
    Task<string> UploadFileAsync(string jsonRequest);
    /// <summary>
    /// 取消本地文件上传
    /// </summary>
    Task<string> CancelUploadFileAsync(string jsonRequest);
    /// <summary>
    /// 开始文档转换
    /// </summary>
    Task<string> ConvertDocumentAsync(string jsonRequest);
    /// <summary>
    /// 获取单个文档转换进度
    /// </summary>
    Task<string> GetDocumentConversionProgressAsync(string jsonRequest);
    /// <summary>
    /// 获取所有文档进度
    /// </summary>
    Task<string> GetAllDocumentConversionProgressAsync(string jsonRequest);
}
