/*
 * Connects the main process to a separate push-stream process through a duplex pipe client. Each
 * public operation first checks that the process exists and the client is bound. It then sends a
 * request message by id and maps the response to a LiveTaskResult. A callback object built with
 * this instance is registered on the client, and the public Raise methods pass incoming updates on
 * to .NET events and, for status and volume, to the browser layer. A shared break flag is set when
 * the pipe drops or the current user's upstream quality equals the break code, and while it is
 * set, status updates show break values. The deployment methods read download and install state
 * from container-resolved services and then start the process, download or install.
 */
using System;
using Sytazo.Composition;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using Sytazo.IO;
using imc = System.Globalization.CultureInfo;
using EasiServer.IPC.WCF.Duplex.Pipe;
using EasiServer.IPC.WCF.Message;
using Sytazo.EasiNote.Cloud;
using Calnelio.Live.Api;
using System.Collections.Concurrent;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Utils;

namespace Calnelio.Live.Server
{
    /// <summary>
    /// A singleton: the constructor is private and the static Instance field creates the only
    /// instance, so the client and the download-state subscription are set up once, when the type
    /// is first used.
    /// </summary>
    public class CalnelioLiveServer : ServerBase, ICalnelioLiveServer
    {
        public static ICalnelioLiveServer Instance = new CalnelioLiveServer();

        private const string Address = "lizhiliveserver_duplex_v2";
        /// <summary>
        /// A new value is made per object and is used as the client identity and as Source on every
        /// request and notify message; recreating the client reuses it.
        /// </summary>
        private readonly string _clientId = Guid.NewGuid().ToString();

        /// <summary>
        /// Set by a pipe break, cleared by InitEngineAsync and recomputed from status updates about
        /// the current user; while true, RaiseLiveNetworkStatusChanged overwrites quality values
        /// with LiveNetworkBreakCode.
        /// </summary>
        private bool _isLiveNetworkBreak;
        private const int LiveNetworkBreakCode = 30;

        /// <summary>
        /// Static and shared by requests and notifications; it is incremented before use, so the
        /// first message sent carries 1.
        /// </summary>
        private static long _sequence;
        private EasiServer.IPC.WCF.Duplex.Pipe.Client _client;

        private CalnelioLiveServer()
        {
            InitializeClient();
            // Every download state change pushes a freshly computed deployment status to the
            // browser through OnDownloadStateChanged.
            var viewModel = Container.Current.Get<ICalnelioLiveDownloadCloudViewModel>();
            viewModel.DownloadStateChanged += OnDownloadStateChanged;
        }

        #region Private Methods

        private void InitializeClient()
        {
            _client = new EasiServer.IPC.WCF.Duplex.Pipe.Client(Address, _clientId);
            // The callback object receives this instance; registration targets the current
            // client's message handler, so it must be repeated for each new client.
            MessageHandlerFactory.RegisterHandlers<CalnelioLiveCallback>(
                _client.ClientMessageHandler,
                new CalnelioLiveCallback(this));

            _client.BoundBreak += Client_BoundBreak;
            Log.Info($@"[云课堂] 推流客户端“{_clientId}”已创建！");
        }

        /// <summary>
        /// Undoes InitializeClient: listeners are removed and BoundBreak is unsubscribed before
        /// disposal, so the old client can no longer run Client_BoundBreak.
        /// </summary>
        private void ReleaseClient()
        {
            _client.ClientMessageHandler.RemoveAllMessageListener();
            _client.BoundBreak -= Client_BoundBreak;
            _client.Dispose();
        }

        /// <summary>
        /// The flag is set before raising, so it stays true either way: if the live status Uid
        /// matched the current user, the recompute would see UpstreamQuality equal to the break
        /// code.
        /// </summary>
        private void Client_BoundBreak(object sender, BoundBreakEventArgs e)
        {
            Log.Info($@"[云课堂] 客户端和推流进程断开通信！");

            _isLiveNetworkBreak = true;
            RaiseLiveNetworkStatusChanged(new UpdateLiveStatusInfo
            {
                LiveNetworkStatus = new LiveNetworkStatus
                {
                    IsServerCrash = true,
                    UpstreamQuality = LiveNetworkBreakCode,
                },
                InteractionNetworkStatus = new InteractionNetworkStatus
                {
                    UpstreamQuality = LiveNetworkBreakCode,
                    DownstreamQuality = LiveNetworkBreakCode,
                    Uid = EN.Account.CurrentUserResourceId,
                },
            });
        }

        /// <summary>
        /// The process is started only when the environment is deployed; whenever this returns, the
        /// code is Succeed, so callers read failures from the flags in BusinessData.
        /// </summary>
        public async Task<LiveTaskResult<EnvironmentDeployedStatusData>> GetEnvironmentDeployedStatusAsync()
        {
            var data = await GetEnvironmentDeployedStatusDataAsync();
            if (data.IsEnvironmentDeployed)
            {
                LiveProcessHelper.Run();
            }

            return new LiveTaskResult<EnvironmentDeployedStatusData>(LiveTaskResultCode.Succeed) { BusinessData = data };
        }

        public void RetryEnvironmentDeployed()
        {
            // Starts deployment without awaiting it; the caller learns of progress only through
            // the download state events handled by OnDownloadStateChanged.
            _ = DeployLiveServerAsync();
        }

        private async void OnDownloadStateChanged(object sender, DownloadStateChangedEventArgs e)
        {
            var data = await GetEnvironmentDeployedStatusDataAsync();
            RaiseBrowserJsMethodCallbackEvent("NotifyUpdateEnvironmentDeployedStatus", data);
        }

        /// <summary>
        /// The flags are not exclusive. For example, status UpToDate with view model state
        /// DownloadFailed gives both IsEnvironmentDeployed and IsDeploymentException true.
        /// PackageDownloadCompleted gives IsInstalling true and IsEnvironmentDeployed false unless
        /// the state is MustNotDownload.
        /// </summary>
        private async Task<EnvironmentDeployedStatusData> GetEnvironmentDeployedStatusDataAsync()
        {
            var viewModel = Container.Current.Get<ICalnelioLiveDownloadCloudViewModel>();
            var status = await Container.Current.Get<ICalnelioLiveDownloadCloudProvider>().GetResourceDownloadStatus();
            return new EnvironmentDeployedStatusData
            {
                DownloadProgress = viewModel.ProgressPercentage,
                IsDownloading = viewModel.DownloadState == DownloadState.Downloading,
                IsInstalling = status == ResourceDownloadStatus.PackageDownloadCompleted,
                IsEnvironmentDeployed = status == ResourceDownloadStatus.UpToDate ||
                                        status == ResourceDownloadStatus.AnonymousNotDownloaded ||
                                        viewModel.DownloadState == DownloadState.MustNotDownload,
                IsDeploymentException = status == ResourceDownloadStatus.DownloadFailed ||
                                        viewModel.DownloadState == DownloadState.DownloadFailed ||
                                        viewModel.DownloadState == DownloadState.VerifyFailed
            };
        }

        /// <summary>
        /// An out-of-date or anonymous-not-downloaded package is downloaded, and a downloaded
        /// package is installed; any other status, such as UpToDate or DownloadFailed, leads to no
        /// action.
        /// </summary>
        private async Task DeployLiveServerAsync()
        {
            var downloadViewModel = Container.Current.Get<ICalnelioLiveDownloadCloudViewModel>();
            var downloadProvider = Container.Current.Get<ICalnelioLiveDownloadCloudProvider>();
            var resourceDownloadStatus = await downloadProvider.GetResourceDownloadStatus();
            if (resourceDownloadStatus == ResourceDownloadStatus.PackageOutOfDate ||
                resourceDownloadStatus == ResourceDownloadStatus.AnonymousNotDownloaded)
            {
                // Set on the view model before DownloadAsync receives it: true for
                // AnonymousNotDownloaded, false for PackageOutOfDate.
                downloadViewModel.IsSilentUpdate = resourceDownloadStatus == ResourceDownloadStatus.AnonymousNotDownloaded;
                await downloadProvider.DownloadAsync(downloadViewModel);
            }
            else if (resourceDownloadStatus == ResourceDownloadStatus.PackageDownloadCompleted)
            {
                await downloadProvider.InstallAsync();
            }
        }

        #endregion

        #region ICalnelioLiveServer 接口实现
        #region 推流进程回调

        /// <summary>
        /// 推流网络状态改变事件
        /// </summary>
        public event EventHandler<UpdateLiveStatusInfo> LiveNetworkStatusChanged;

        /// <summary>
        /// 缝合流改变事件
        /// </summary>
        public event EventHandler<IList<StitchInfo>> StitchStreamChanged;

        /// <summary>
        /// 远端用户发声事件
        /// </summary>
        public event EventHandler<UpdateInteractionVolumeStatusInfo> InteractionUserVolumeStatusChanged;

        /// <summary>
        /// 处理推流网络状态改变
        /// </summary>
        /// <param name="status"></param>
        public void RaiseLiveNetworkStatusChanged(UpdateLiveStatusInfo status)
        {
            // Only updates about the current user recompute the flag. For example, UpstreamQuality
            // 30 sets it and a later 2 clears it. Updates about other users leave the flag as it
            // is, but they are still overwritten while it is true.
            if (status.LiveNetworkStatus?.Uid == EN.Account.CurrentUserResourceId)
            {
                _isLiveNetworkBreak = status.LiveNetworkStatus.UpstreamQuality == LiveNetworkBreakCode;
            }

            if (_isLiveNetworkBreak)
            {
                // The passed object is changed in place, so subscribers, the browser and the
                // caller all see the overwritten values.
                if (status.LiveNetworkStatus is not null)
                {
                    status.LiveNetworkStatus.UpstreamQuality = LiveNetworkBreakCode;
                }

                if (status.InteractionNetworkStatus is not null)
                {
                    status.InteractionNetworkStatus.UpstreamQuality = LiveNetworkBreakCode;
                    status.InteractionNetworkStatus.DownstreamQuality = LiveNetworkBreakCode;
                }
            }

            // .NET subscribers run first and the browser notification second, both on the calling
            // thread.
            LiveNetworkStatusChanged?.Invoke(this, status);
            RaiseBrowserJsMethodCallbackEvent("NotifyUpdateLiveState", status);
        }

        /// <summary>
        /// 推流开始/缝合流布局变更
        /// </summary>
        /// <param name="stitchInfos"></param>
        public void RaiseStitchStreamChanged(IList<StitchInfo> stitchInfos)
        {
            // Stitch changes go only to .NET subscribers; no browser notification is sent.
            StitchStreamChanged?.Invoke(this, stitchInfos);
        }

        /// <summary>
        /// 推流远端用户发声事件处理
        /// </summary>
        /// <param name="volumeStatus"></param>
        public void RaiseInteractionUserVolumeStatusChanged(UpdateInteractionVolumeStatusInfo volumeStatus)
        {
            InteractionUserVolumeStatusChanged?.Invoke(this, volumeStatus);

            RaiseBrowserJsMethodCallbackEvent("NotifyUpdateInteractionVolumeStatus", volumeStatus);
        }
        #endregion

        #region 推流进程接口

        /// <summary>
        /// Performs only the connection check, whose result codes are set in
        /// CheckConnectStateAsync.
        /// </summary>
        public Task<LiveTaskResult> GetConnectStateAsync()
        {
            return CheckConnectStateAsync();
        }

        public async Task<LiveTaskResult> InitEngineAsync(InitEngineArgument argument, string classId, string userId, IList<LiveUserInfo> userInfos)
        {
            // A new engine session clears the break flag, so its status updates are not forced to
            // break values by an earlier session.
            _isLiveNetworkBreak = false;
            // LiveInfo is built on a pool thread; if getting the process id fails, the error is
            // logged and EasiNoteId is left unset instead of stopping initialization.
            var liveInfo = await Task.Run(() =>
            {
                var liveInfo = new LiveInfo { ClassId = classId, UserId = userId, UserInfos = userInfos };
                try
                {
                    liveInfo.EasiNoteId = ProcessHelper.GetCurrentProcessId().ToString(imc.InvariantCulture);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }

                return liveInfo;
            });

            // The SetLiveInfoAsync result is not inspected; InitEngineAsync is sent next in any
            // case, and each RequestAsync runs its own connection check first.
            await RequestAsync("SetLiveInfoAsync", liveInfo);
            return await RequestAsync("InitEngineAsync", argument);
        }

        public Task<LiveTaskResult> StartLiveAsync(StartLiveArgument argument)
        {
            return RequestAsync("StartLiveAsync", argument);
        }

        public Task<LiveTaskResult> StopLiveAsync()
        {
            return RequestAsync("StopLiveAsync");
        }

        public Task<LiveTaskResult> SetLiveStreamConfigAsync(LiveStreamConfig argument)
        {
            return RequestAsync("SetLiveStreamConfigAsync", argument);
        }

        public Task<LiveTaskResult> SetLiveFunctionEnabledStateAsync(LiveFunctionEnabledState enabledState)
        {
            return RequestAsync("SetLiveFunctionEnabledStateAsync", enabledState);
        }
        #endregion

        #region 设备相关

        /// <summary>
        /// A typed request copies the response data into BusinessData; if deserialization fails,
        /// BusinessData is null and the result code still follows the response.
        /// </summary>
        public Task<LiveTaskResult<DeviceCollection>> GetDeviceListAsync(GetDeviceListArgument argument)
        {
            return RequestAsync<DeviceCollection>("GetDeviceListAsync", argument);
        }

        public Task<LiveTaskResult> ChangeDeviceAsync(GeneralDeviceArgument argument)
        {
            return RequestAsync("ChangeDeviceAsync", argument);
        }

        public Task<LiveTaskResult> CheckDeviceAvailabilityAsync(GeneralDeviceArgument argument)
        {
            return RequestAsync("CheckDeviceAvailabilityAsync", argument);
        }

        public Task<LiveTaskResult<LiveDeviceSettingInfo>> GetDeviceSettingAsync(GeneralDeviceArgument argument)
        {
            return RequestAsync<LiveDeviceSettingInfo>("GetDeviceSettingAsync", argument);
        }

        public Task<LiveTaskResult> SetDeviceSettingAsync(SetDeviceSettingArgument argument)
        {
            return RequestAsync("SetDeviceSettingAsync", argument);
        }

        public Task<LiveTaskResult> StartDeviceTestAsync(DeviceTestArgument argument)
        {
            return RequestAsync("StartDeviceTestAsync", argument);
        }

        public Task<LiveTaskResult> StopDeviceTestAsync()
        {
            return RequestAsync("StopDeviceTestAsync");
        }
        #endregion

        #region 缝合流相关

        public Task<LiveTaskResult> UpdateInteractionUsersAsync(InteractionUserChangedInfo userChangedInfo)
        {
            return RequestAsync("UpdateInteractionUsersAsync", userChangedInfo);
        }

        public Task<LiveTaskResult<IList<StitchInfo>>> ResizeInteractionWindowAsync(InteractionWindowResizeInfo data)
        {
            return RequestAsync<IList<StitchInfo>>("ResizeInteractionWindowAsync", data);
        }

        public Task<LiveTaskResult<IList<StitchInfo>>> ResetInteractionWindowAsync(InteractionWindowResetInfo data)
        {
            return RequestAsync<IList<StitchInfo>>("ResetInteractionWindowAsync", data);
        }

        public Task<LiveTaskResult> ChangeInteractiveWindowRenderStateAsync(InteractiveWindowRenderInfo data)
        {
            return RequestAsync("ChangeInteractiveWindowRenderStateAsync", data);
        }
        #endregion        

        #region 其它

        public Task<LiveTaskResult> SetLiveResolutionAsync(LiveResolutionConfig config)
        {
            return RequestAsync("SetLiveResolutionAsync", config);
        }

        public Task<LiveTaskResult> SetDataReportConfigAsync(DataReportConfig config)
        {
            return RequestAsync("SetDataReportConfigAsync", config);
        }
        #endregion        

        /// <summary>
        /// 通知推流进程退出
        /// 功能优化：推流进程关闭慢
        /// 主进程通过 IPC 通讯通知推流进程退出，尽量不影响主进程主线程
        /// </summary>
        public void NotifyLiveProgressExit()
        {
            // Runs on a pool thread so the calling thread does not wait for the notify or the
            // fallback.
            _ = Task.Run(async () =>
            {
                var notifyMessage = new NotifyMessage
                {
                    Id = "NotifyLiveProgressExit",
                    Source = _clientId,
                    Sequence = ++_sequence
                };

                // Notify reports failure by returning false and giving the exception; only then
                // does the delayed kill run, and on success no kill is scheduled.
                if (_client.Notify(notifyMessage, out var ex))
                {
                    return;
                }

                // 如果 2 秒后推流进程未没有关闭则强杀
                await Task.Delay(2000);
                LiveProcessHelper.Kill();
                Log.Error("Notification the push stream process shutdown failed." + ex);
            });
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Three checks in order, each with its own code: a missing process gives OperationFailed,
        /// a bind failure gives CommunicationBindingFailed, and an unsuccessful
        /// GetConnectStateAsync probe gives RequestTimeout. Because WcfRequestAsync turns
        /// exceptions into unsuccessful responses, any failure of the probe ends as RequestTimeout.
        /// </summary>
        private async Task<LiveTaskResult> CheckConnectStateAsync()
        {
            if (!LiveProcessHelper.IsProcessExist())
            {
                Log.Info($@"[云课堂] 云课堂检测到推流进程不存在.");
                return new LiveTaskResult(LiveTaskResultCode.OperationFailed, @"推流进程不存在.");
            }

            var connectStatus = await CheckOrBindConnectionAsync();
            if (!connectStatus.Success)
            {
                return new LiveTaskResult(LiveTaskResultCode.CommunicationBindingFailed, @"绑定到服务器失败：" + connectStatus.Message);
            }

            // Sent through WcfRequestAsync directly; going through RequestAsync would run this
            // check again.
            var connectState = await WcfRequestAsync("GetConnectStateAsync");
            Log.Info($@"[云课堂] 推流进程通讯状态：{connectState.Result.Success}.");
            return connectState.Result.Success ?
                new LiveTaskResult(LiveTaskResultCode.Succeed) :
                new LiveTaskResult(LiveTaskResultCode.RequestTimeout);
        }

        /// <summary>
        /// 检查并连接到服务器
        /// 注意：客户端第一次创建后，无限尝试连接服务器.
        /// </summary>
        private async Task<ResponseResult> CheckOrBindConnectionAsync()
        {
            // The first bind failure leads to one attempt with a recreated client; an exception
            // from the second bind leaves this method and CheckConnectStateAsync.
            try
            {
                await _client.BindingServerAsync().ConfigureAwait(false);
                return new ResponseResult { Success = true };
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(CalnelioLiveServer)} BindingServerAsync Failed", ex);

                Log.Info("[云课堂] 尝试重新创建 Client.");
                // The new client keeps _clientId and gets the callback handlers and BoundBreak
                // subscription again through InitializeClient.
                ReleaseClient();
                Log.Info("[云课堂] 旧 Client 释放完成.");
                InitializeClient();
                Log.Info("[云课堂] 重新创建 Client 完成.");

                await _client.BindingServerAsync().ConfigureAwait(false);
                return new ResponseResult { Success = true };
            }
        }

        /// <summary>
        /// A failed check is returned unchanged, so no request is sent for it.
        /// </summary>
        private async Task<LiveTaskResult> RequestAsync(string messageId, object data = null)
        {
            var checkState = await CheckConnectStateAsync();
            if (!checkState.IsSuccessful)
            {
                return checkState;
            }

            var responseMessage = await WcfRequestAsync(messageId, data);
            return responseMessage.ToLiveTaskResult();
        }

        private async Task<LiveTaskResult<TResult>> RequestAsync<TResult>(string messageId, object data = null)
            where TResult : class
        {
            var checkState = await CheckConnectStateAsync();
            if (!checkState.IsSuccessful)
            {
                return checkState.ToLiveTaskResult<TResult>();
            }

            var responseMessage = await WcfRequestAsync(messageId, data);
            return responseMessage.ToLiveTaskResult<TResult>();
        }

        /// <summary>
        /// Both request paths end here: the message gets the id, the client identity and the next
        /// sequence number. A null data uses the parameterless constructor. An exception from the
        /// pipe becomes a response with ErrorCode -1, Success false and the exception message,
        /// built on a copy of the request, so callers get a result instead of an exception.
        /// </summary>
        private async Task<ResponseMessage> WcfRequestAsync(string messageId, object data = null)
        {
            var requestMessage = data is null ? new RequestMessage() : new RequestMessage(data);
            requestMessage.Id = messageId;
            requestMessage.Source = _clientId;
            requestMessage.Sequence = ++_sequence;

            try
            {
                var responseMessage = await _client.RequestAsync(requestMessage);
                return responseMessage;
            }
            catch (Exception e)
            {
                var response = new ResponseResult { ErrorCode = -1, Message = e.Message, Success = false };
                var sendFailedResponseMessage = new ResponseMessage(new RequestMessage(requestMessage)) { Result = response };
                return sendFailedResponseMessage;
            }
        }

        #endregion
    }

    /// <summary>
    /// The DeserializeDataSafely overloads log any deserialization exception and return null,
    /// because T is constrained to a class.
    /// </summary>
    public static class MessageExtension
    {
        public static T DeserializeDataSafely<T>(this NotifyMessage responseResult)
            where T : class
        {
            try
            {
                return responseResult.DeserializeData<T>();
            }
            catch (Exception e)
            {
                Log.Error(e);
                return default;
            }
        }

        public static T DeserializeDataSafely<T>(this ResponseResult responseResult)
            where T : class
        {
            try
            {
                return responseResult.DeserializeData<T>();
            }
            catch (Exception e)
            {
                Log.Error(e);
                return default;
            }
        }

        /// <summary>
        /// Success maps to Succeed; otherwise IsBusinessResponse chooses BusinessFailed or
        /// RequestFailed. The message and ErrorCode are copied in every case. For example, the pipe
        /// failure from WcfRequestAsync gives BusinessCode -1 with its exception message.
        /// </summary>
        public static LiveTaskResult ToLiveTaskResult(this ResponseMessage responseMessage)
        {
            var response = responseMessage.Result;
            var resultCode = LiveTaskResultCode.Succeed;
            if (!response.Success)
            {
                resultCode = responseMessage.IsBusinessResponse ? LiveTaskResultCode.BusinessFailed : LiveTaskResultCode.RequestFailed;
            }

            var taskResult = new LiveTaskResult(resultCode, response.Message);
            taskResult.BusinessCode = response.ErrorCode;

            return taskResult;
        }

        /// <summary>
        /// The code mapping is the same, but BusinessData is deserialized even when the response
        /// failed; it is null whenever deserialization throws.
        /// </summary>
        public static LiveTaskResult<T> ToLiveTaskResult<T>(this ResponseMessage responseMessage)
            where T : class
        {
            var response = responseMessage.Result;
            var resultCode = LiveTaskResultCode.Succeed;
            if (!response.Success)
            {
                resultCode = responseMessage.IsBusinessResponse ? LiveTaskResultCode.BusinessFailed : LiveTaskResultCode.RequestFailed;
            }

            var taskResult = new LiveTaskResult<T>(resultCode, response.Message);
            taskResult.BusinessCode = response.ErrorCode;
            taskResult.BusinessData = response.DeserializeDataSafely<T>();

            return taskResult;
        }
    }
}
