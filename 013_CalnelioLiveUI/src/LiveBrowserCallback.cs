/*
 * Bridges calls from the embedded web page to the live-room client: each public method takes the
 * page's JSON request text and returns a Task of string for the page. Every method routes its work
 * through LiveBrowserCallbackHelper.AppDispatcherInvokeAsync. The generic form receives the
 * request text and hands a typed argument to a lambda; the argument-free form passes nothing from
 * the request. Each lambda calls the single ILiveRoomProxy held by the instance and returns a
 * LiveTaskResult, a ReturnValue or the proxy's own result, and the helper's string is returned
 * unchanged. Many methods bracket the call with a pair of report entries built from the proxy's
 * ClassId and the calling method's name, one logged before dispatch and one after.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.UI.WebContent;
using Sytazo.EasiNote.Web;
using EasiNote.DocumentConversion;
using EasiNote.IndependentUpload.Business;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI;

/// <summary>
/// 直播回调实现。
/// </summary>
public class LiveBrowserCallback : BrowserCallback, ILiveBrowserCallback
{
    /// <summary>
    /// The only collaborator: it supplies ClassId for every report and performs every operation the
    /// page asks for. It is set once in the constructor and, being readonly, never replaced.
    /// </summary>
    private readonly ILiveRoomProxy _liveRoomProxy;

    /// <summary>
    /// 初始化 <see cref="LiveBrowserCallback"/> 类的新实例。
    /// </summary>
    public LiveBrowserCallback(ILiveRoomProxy roomProxy)
    {
        // Stored as given; this class adds no other state of its own, so every callback's
        // behaviour rests on this proxy.
        _liveRoomProxy = roomProxy;
    }

    /// <summary>
    /// 获取从 Web 端发送的数据报表基本信息。
    /// </summary>
    private LiveReportData GetFromWebReportData(object args, string description, [CallerMemberName] string? methodName = null)
    {
        // The compiler fills methodName with the caller's member name, so a call from
        // StopLiveAsync yields a report tagged "StopLiveAsync" without the caller passing it.
        // ClassId is read on each call, so the report carries the class current at that moment.
        return LiveReportDataFactory.GetFromWebReportData(_liveRoomProxy.ClassId, args, description, methodName);
    }

    /// <summary>
    /// 获取发送到 Web 端的数据报表基本信息。
    /// </summary>
    private LiveReportData GetToWebReportData(object args, string description, [System.Runtime.CompilerServices.CallerMemberName] string? methodName = null)
    {
        // Outbound counterpart of GetFromWebReportData. Callers pass the same description to both,
        // so the request and response entries of one exchange can be matched. The method name is
        // again supplied by the compiler.
        return LiveReportDataFactory.GetToWebReportData(_liveRoomProxy.ClassId, args, description, methodName);
    }

    #region JS-C-互动课堂直播回调接口

    /// <summary>
    /// 获取客户端功能模块可用状态 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    /// <returns>响应结果。</returns>
    public async Task<string?> GetClientModulesUsabilityAsync(string jsonRequest)
    {
        // The inbound entry is built and logged before dispatch. It is therefore recorded even
        // when the awaited call below throws, in which case the outbound entry is never reached.
        var fromWebReportData = GetFromWebReportData(jsonRequest, "获取客户端的功能兼容性");
        fromWebReportData.ReportInfoLog();

        // The generic overload takes the raw request text and gives the lambda a
        // GetClientModulesUsabilityArgument; whatever the lambda returns becomes the string this
        // method hands back.
        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GetClientModulesUsabilityArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.GetClientModulesUsabilityAsync(argument);
        });

        // Built from the response string rather than the request, so this entry records what the
        // page receives.
        var toWebReportData = GetToWebReportData(response, "获取客户端的功能兼容性");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// 通知客户端，最小化直播窗口 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    public async Task<string?> MinimizeLiveWindow(string jsonRequest)
    {
        // The argument-free overload is used here: the proxy call needs nothing from the request,
        // so jsonRequest is not passed on.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(() =>
        {
            _liveRoomProxy.MinimizeLiveWindow();
            // MinimizeLiveWindow returns nothing, so success is a completed true result once the
            // call returns without throwing. Task.FromResult fits this synchronous work into the
            // task-returning delegate.
            return Task.FromResult(new LiveTaskResult(true));
        });
    }

    /// <summary>
    /// 通知客户端，关闭直播窗口 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    public async Task<string?> CloseLiveWindow(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(() =>
        {
            _liveRoomProxy.CloseLiveWindow();
            // Same shape as MinimizeLiveWindow: the synchronous close is followed by an
            // already-completed true result.
            return Task.FromResult(new LiveTaskResult(true));
        });
    }

    /// <summary>
    /// 打开反馈窗口 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    public async Task<string?> OpenFeedbackWindow(string jsonRequest)
    {
        // The lambda is given the explicit type Func<Task<LiveTaskResult>>, matching the
        // argument-free overload. Its body has no await, so it runs synchronously and yields true
        // as soon as OpenFeedbackWindow returns.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(new Func<Task<LiveTaskResult>>(async () =>
        {
            _liveRoomProxy.OpenFeedbackWindow();
            return new LiveTaskResult(true);
        }));
    }

    /// <summary>
    /// 保存当前二维码图片 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    public async Task<string?> SaveQrImage(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "存储二维码");
        fromWebReportData.ReportInfoLog();

        // The request arrives as a Base64 argument. It is handed, together with the proxy, to
        // LiveRoomHelper.SaveQrImageAsync, and that helper's result becomes the page's response.
        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<Base64>(jsonRequest, async argument =>
        {
            return await LiveRoomHelper.SaveQrImageAsync(argument, _liveRoomProxy);
        });

        var toWebReportData = GetToWebReportData(response, "存储二维码");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// 切换顶部标签 (异步)。
    /// </summary>
    /// <param name="jsonRequest">请求参数。</param>
    public async Task<string?> SwitchTabItem(string jsonRequest)
    {
        // Here the request body is deserialized straight into the tab item info.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<SwitchTabItemInfo>(jsonRequest, (data) =>
        {
            // Synchronous; success is reported as soon as SwitchTabItem returns without an
            // exception.
            _liveRoomProxy.SwitchTabItem(data);
            return Task.FromResult(new LiveTaskResult(true));
        });
    }

    #endregion

    #region JS-A-直播接口

    /// <summary>
    /// 获取直播推流的部署状态。
    /// </summary>
    public async Task<string?> GetEnvironmentDeployedStatusAsync(string jsonRequest)
    {
        // Same logging bracket as GetClientModulesUsabilityAsync, but the proxy call takes no
        // argument. The inbound entry is the only place the request text appears.
        var fromWebReportData = GetFromWebReportData(jsonRequest, "获取客户端推流环境部署状态");
        fromWebReportData.ReportInfoLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            return await _liveRoomProxy.GetEnvironmentDeployedStatusAsync();
        });

        var toWebReportData = GetToWebReportData(response, "获取客户端推流环境部署状态");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// 触发重试：重试直播推流的部署。
    /// </summary>
    public async Task<string?> RetryEnvironmentDeployed(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            // RetryEnvironmentDeployed's return, if any, is not used. The true below reports only
            // that the call returned without throwing.
            _liveRoomProxy.RetryEnvironmentDeployed();
            return new LiveTaskResult(true);
        });
    }

    /// <summary>
    /// 获取直播的连接状态。
    /// </summary>
    public async Task<string?> GetConnectStateAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            // A null from the proxy is replaced by LiveTaskResult(false), so this lambda always
            // gives the helper a result object. For example, a null connect state reaches the page
            // as a failure result.
            return await _liveRoomProxy.GetConnectStateAsync() ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 初始化直播流引擎。
    /// </summary>
    public async Task<string?> InitEngineAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<InitEngineArgument>(jsonRequest, async argument =>
        {
            // Same null-to-false substitution as GetConnectStateAsync, applied to the engine
            // initialisation result.
            return await _liveRoomProxy.InitEngineAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 开始直播。
    /// </summary>
    public async Task<string?> StartLiveAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<StartLiveArgument>(jsonRequest, async argument =>
        {
            // A null start result becomes LiveTaskResult(false), so the page sees an explicit
            // failure rather than no result.
            return await _liveRoomProxy.StartLiveAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 结束直播。
    /// </summary>
    public async Task<string?> StopLiveAsync(string jsonRequest)
    {
        // Stopping is one of the exchanges logged in both directions. The proxy call itself takes
        // no argument from the request.
        var fromWebReportData = GetFromWebReportData(jsonRequest, "停止直播");
        fromWebReportData.ReportInfoLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            return await _liveRoomProxy.StopLiveAsync();
        });

        var toWebReportData = GetToWebReportData(response, "停止直播");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// IM 连接失败。
    /// </summary>
    public async Task<string?> IMCommunicationFailed(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<ImCommunicationFailedArgument>(jsonRequest, async argument =>
        {
            // IMCommunicationFailed returns no result to forward. Success is reported once
            // the call completes without throwing.
            _liveRoomProxy.IMCommunicationFailed(argument);
            return new LiveTaskResult(true);
        });
    }

    /// <summary>
    /// 配置直播参数。
    /// </summary>
    public async Task<string?> SetLiveStreamConfigAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LiveStreamConfig>(jsonRequest, async argument =>
        {
            // The LiveStreamConfig is forwarded as a whole; a null reply is again mapped to a
            // false result.
            return await _liveRoomProxy.SetLiveStreamConfigAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 配置直播功能启用状态。
    /// </summary>
    public async Task<string?> SetLiveFunctionEnabledStateAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LiveFunctionEnabledState>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.SetLiveFunctionEnabledStateAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 更新直播布局（摄像头栏位置、变换区域、变换信息）。
    /// </summary>
    public async Task<string?> UpdateLiveLayout(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LiveLayoutConfig>(jsonRequest, argument =>
        {
            // Layout update is synchronous, so success means only that UpdateLiveLayout returned
            // without throwing.
            _liveRoomProxy.UpdateLiveLayout(argument);
            return Task.FromResult(new LiveTaskResult(true));
        });
    }

    /// <summary>
    /// 重置直播导播布局。
    /// </summary>
    public async Task<string?> ResetLiveLayoutAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<InteractionWindowResetInfo>(jsonRequest, async argument =>
        {
            // The reset info selects what the proxy resets; a null reply becomes
            // LiveTaskResult(false).
            return await _liveRoomProxy.ResetLiveLayoutAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 设置直播 W-Picture 分辨率。
    /// </summary>
    public async Task<string?> SetLiveResolutionAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LiveResolutionConfig>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.SetLiveResolutionAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    /// <summary>
    /// 设置数据报表产品 ID 及客户端 ID。
    /// </summary>
    public async Task<string?> SetDataReportConfigAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<DataReportConfig>(jsonRequest, async argument =>
        {
            // Same pattern: the typed config goes to the proxy, and a missing reply is reported as
            // failure.
            return await _liveRoomProxy.SetDataReportConfigAsync(argument) ?? new LiveTaskResult(false);
        });
    }

    #endregion

    #region JS-D-设备设置接口

    /// <summary>
    /// Device exchanges are logged through ReportDeviceLog instead of ReportInfoLog. Otherwise the
    /// bracket matches GetClientModulesUsabilityAsync: inbound before dispatch, outbound with the
    /// response string after.
    /// </summary>
    public async Task<string?> GetDeviceListAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "获取设备列表");
        fromWebReportData.ReportDeviceLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GetDeviceListArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.GetDeviceListAsync(argument);
        });

        var toWebReportData = GetToWebReportData(response, "获取设备列表");
        toWebReportData.ReportDeviceLog();

        return response;
    }

    /// <summary>
    /// The lambda is not async and returns the proxy's task directly, so the delegate's task is
    /// ChangeDeviceAsync's own task. No report is logged for this exchange.
    /// </summary>
    public async Task<string?> ChangeDeviceAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GeneralDeviceArgument>(jsonRequest, (data) =>
        {
            return _liveRoomProxy.ChangeDeviceAsync(data);
        });
    }

    /// <summary>
    /// The availability check is logged in both directions with the same description. The typed
    /// GeneralDeviceArgument goes straight to the proxy.
    /// </summary>
    public async Task<string?> CheckDeviceAvailabilityAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "检测设备可用性");
        fromWebReportData.ReportDeviceLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GeneralDeviceArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.CheckDeviceAvailabilityAsync(argument);
        });

        var toWebReportData = GetToWebReportData(response, "检测设备可用性");
        toWebReportData.ReportDeviceLog();

        return response;
    }

    /// <summary>
    /// Reading a device's settings is bracketed by device-log entries, like GetDeviceListAsync.
    /// </summary>
    public async Task<string?> GetDeviceSettingAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "获取设备设置信息");
        fromWebReportData.ReportDeviceLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GeneralDeviceArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.GetDeviceSettingAsync(argument);
        });

        var toWebReportData = GetToWebReportData(response, "获取设备设置信息");
        toWebReportData.ReportDeviceLog();

        return response;
    }

    /// <summary>
    /// Same shape as ChangeDeviceAsync: the proxy's task is returned as is, without awaiting inside
    /// the lambda.
    /// </summary>
    public async Task<string?> SetDeviceSettingAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<SetDeviceSettingArgument>(jsonRequest, (data) =>
        {
            return _liveRoomProxy.SetDeviceSettingAsync(data);
        });
    }

    public async Task<string?> GetAudioDevicePeaksAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GeneralDeviceArgument>(jsonRequest, argument =>
        {
            // GetAudioDevicePeaks is synchronous, so its result is wrapped in a completed task.
            // The explicit LiveTaskResult type argument fixes the wrapped task's type.
            return Task.FromResult<LiveTaskResult>(_liveRoomProxy.GetAudioDevicePeaks(argument));
        });
    }

    /// <summary>
    /// The test starts through the proxy's own task, returned directly as with ChangeDeviceAsync.
    /// </summary>
    public async Task<string?> StartDeviceTestAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<DeviceTestArgument>(jsonRequest, (data) =>
        {
            return _liveRoomProxy.StartDeviceTestAsync(data);
        });
    }

    public async Task<string?> StopDeviceTestAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            // The stop task is awaited before success is reported, so true comes only after it
            // completes. A fault from that task propagates out of the lambda instead.
            await _liveRoomProxy.StopDeviceTestAsync();
            return new LiveTaskResult(true);
        });
    }

    public async Task<string?> StartPlayTestAudio(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<GeneralDeviceArgument>(jsonRequest, async argument =>
        {
            // Success waits for StartPlayTestAudioAsync to finish; any value that task carries is
            // not forwarded to the page.
            await _liveRoomProxy.StartPlayTestAudioAsync(argument);
            return new LiveTaskResult(true);
        });
    }

    public async Task<string?> StopPlayTestAudio(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            // Unlike the start call, stopping test audio is synchronous and is not awaited.
            _liveRoomProxy.StopPlayTestAudio();
            return new LiveTaskResult(true);
        });
    }

    #endregion

    #region JS-G-打赏金额

    /// <summary>
    /// 获取打赏积分的消耗情况。
    /// </summary>
    public Task<string?> GetConsumptionInfoAsync(string jsonRequest)
    {
        // This method is not marked async: the helper's task is returned directly rather than
        // awaited. No report entries are logged for this query.
        return LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            return await _liveRoomProxy.GetConsumptionInfoAsync();
        });
    }

    #endregion

    #region JS-H-互动教室

    /// <summary>
    /// 通知客户端，更新互动频道用户及布局。
    /// </summary>
    public async Task<string?> UpdateInteractionUsersAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "通知用户进出频道");
        // Interaction exchanges use ReportInteractionLog, and the inbound entry is logged before
        // the users are updated.
        fromWebReportData.ReportInteractionLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<InteractionUserChangedInfo>(jsonRequest, async data =>
        {
            return await _liveRoomProxy.UpdateInteractionUsersAsync(data);
        });

        var toWebReportData = GetToWebReportData(jsonRequest, "通知用户进出频道");
        toWebReportData.ReportInteractionLog();

        return response;
    }

    /// <summary>
    /// 通知客户端，显示或更新视频互动窗口。
    /// </summary>
    public async Task<string?> ShowVideoInteractionWindow(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<InteractionWindowViewModel>(jsonRequest, argument =>
        {
            // The window is shown or updated synchronously; true follows once
            // ShowVideoInteractionWindow returns.
            _liveRoomProxy.ShowVideoInteractionWindow(argument);
            return Task.FromResult(new LiveTaskResult(true));
        });
    }

    /// <summary>
    /// 通知客户端，需要关闭视频互动窗口。
    /// </summary>
    public async Task<string?> CloseVideoInteractionWindow(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<UserInfo>(jsonRequest, async argument =>
        {
            // The UserInfo argument is passed to the proxy, and success is reported after the
            // synchronous call returns.
            _liveRoomProxy.CloseVideoInteractionWindow(argument);
            return new LiveTaskResult(true);
        });
    }

    #endregion

    #region JS-I-回放录制

    /// <summary>
    /// 开启上传回放。
    /// </summary>
    public async Task<string?> StartUploadPlaybackAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "开启上传回放");
        // Playback uploads are logged through ReportPlaybackLog, once with the request and once
        // with the response.
        fromWebReportData.ReportPlaybackLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LivePlaybackArgsData>(jsonRequest, async data =>
        {
            return await _liveRoomProxy.StartUploadPlaybackAsync(data);
        });

        var toWebReportData = GetToWebReportData(response, "开启上传回放");
        toWebReportData.ReportPlaybackLog();

        return response;
    }

    /// <summary>
    /// 取消上传回放。
    /// </summary>
    public async Task<string?> CancelUploadPlaybackAsync(string jsonRequest)
    {
        // Cancelling takes nothing from the request; the proxy's result is forwarded as is.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            return await _liveRoomProxy.CancelUploadPlaybackAsync();
        });
    }

    /// <summary>
    /// 获取已经上传回放的进度。
    /// </summary>
    public async Task<string?> GetUploadProgressAsync(string jsonRequest)
    {
        // The report is passed to DebuggerLog as a factory lambda, not as a built object. Its
        // construction, including the ClassId read, happens only if and when DebuggerLog invokes
        // the delegate.
        LiveReportDataExtension.DebuggerLog(() => GetFromWebReportData(jsonRequest, "获取上传回放的进度"));

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(async () =>
        {
            return await _liveRoomProxy.GetUploadProgressAsync();
        });

        // As with the inbound entry, building this report is deferred to DebuggerLog.
        LiveReportDataExtension.DebuggerLog(() => GetToWebReportData(jsonRequest, "获取上传回放的进度"));

        return response;
    }

    #endregion

    #region JS-X-文件上传

    /// <summary>
    /// 打开窗口选择文件。
    /// </summary>
    public async Task<string?> OpenFileDialogAsync(string jsonRequest)
    {
        // The file dialog exchange is logged in both directions under one description.
        var fromWebReportData = GetFromWebReportData(jsonRequest, "打开文件选择窗口");
        fromWebReportData.ReportInfoLog();

        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<OpenLocalFileDialogArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.OpenFileDialogAsync(argument);
        });

        var toWebReportData = GetToWebReportData(response, "打开文件选择窗口");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// 通知客户端上传文件，并返回相关元数据。
    /// </summary>
    public async Task<string?> UploadFileAsync(string jsonRequest)
    {
        var fromWebReportData = GetFromWebReportData(jsonRequest, "通知客户端上传文件");
        fromWebReportData.ReportInfoLog();

        // The LocalFileUploadArgument goes to the proxy, and its result is the response that is
        // logged below and returned to the page.
        var response = await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LocalFileUploadArgument>(jsonRequest, async argument =>
        {
            return await _liveRoomProxy.UploadFileAsync(argument);
        });

        var toWebReportData = GetToWebReportData(response, "通知客户端上传文件");
        toWebReportData.ReportInfoLog();

        return response;
    }

    /// <summary>
    /// 取消上传文件。
    /// </summary>
    public async Task<string?> CancelUploadFileAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<LocalFileCancelUploadArgument>(jsonRequest, async argument =>
        {
            return _liveRoomProxy.CancelUploadFileAsync(argument);
        });
    }

    /// <summary>
    /// 转换文档，将文档转换为 PPT 图片课件并自动上传。
    /// </summary>
    public async Task<string?> ConvertDocumentAsync(string jsonRequest)
    {
        // The proxy submits the conversion and answers at once; its progress reaches the page
        // later through NotifyUpdateDocumentConversionProgressAsync. No report is logged for this
        // exchange.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<ConvertDocumentRequestArgument>(jsonRequest, async data =>
        {
            return _liveRoomProxy.ConvertDocumentAsync(data);
        });
    }

    /// <summary>
    /// 获取单个文档的转换进度。
    /// </summary>
    public async Task<string?> GetDocumentConversionProgressAsync(string jsonRequest)
    {
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync<ConvertProgressRequestArgument>(jsonRequest, argument =>
        {
            // The proxy's result is used directly as a ReturnValue and wrapped in a completed
            // task. The explicit ReturnValue type argument sets the delegate's result type.
            return Task.FromResult<ReturnValue>(_liveRoomProxy.GetDocumentConversionProgressAsync(argument));
        });
    }

    /// <summary>
    /// 获取所有文档的转换进度。
    /// </summary>
    public async Task<string?> GetAllDocumentConversionProgressAsync(string jsonRequest)
    {
        // Argument-free overload: reading progress for every document needs no data from the
        // request.
        return await LiveBrowserCallbackHelper.AppDispatcherInvokeAsync(() =>
        {
            return Task.FromResult<ReturnValue>(_liveRoomProxy.GetAllDocumentConversionProgressAsync());
        });
    }

    #endregion
}
