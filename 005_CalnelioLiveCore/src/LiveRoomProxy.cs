/*
 * Carries out live-room requests from the web page. Each request goes to the live server, device
 * server, playback server, conversion manager or live window, all reached through the room passed
 * to the constructor. Several methods change the argument before passing it on: they attach a
 * window handle, a temporary playback path, the test media path, or record the chosen device ids.
 * StartLiveAsync and ConvertDocumentAsync subscribe handlers that send server, device and
 * conversion events back to the page through LiveWindow.InvokeJsMethod, and Dispose detaches them.
 * InitEngineAsync starts the audio peak monitor and CloseLiveWindow stops it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Sytazo.Composition;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Datum;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Customs;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Web;
using EasiNote.Audio;
using EasiNote.DocumentConversion;
using EasiNote.IndependentUpload.Business;
using Calnelio.Live.Api;
using Newtonsoft.Json;

namespace Calnelio.Live.Core
{
    internal class LiveRoomProxy : ILiveRoomProxy, IDisposable
    {
        /// <summary>
        /// Source of the class id, the live window and every service. The properties at the end
        /// read through it on each access and keep no copies.
        /// </summary>
        private readonly ILiveRoom _liveRoom;

        public LiveRoomProxy(ILiveRoom liveRoom)
        {
            _liveRoom = liveRoom;
        }

        public Task<LiveTaskResult<ClientModulesUsabilityData>> GetClientModulesUsabilityAsync(GetClientModulesUsabilityArgument argument)
        {
            // The module check runs on a thread-pool thread, so the caller's thread does not wait
            // for it.
            return Task.Run(() =>
            {
                // A null name list is answered as success with an empty data object, and the
                // usability service is never called.
                if (argument.ModuleNames == null)
                {
                    return new LiveTaskResult<ClientModulesUsabilityData>(LiveTaskResultCode.Successful)
                    {
                        BusinessData = new ClientModulesUsabilityData()
                    };
                }
                var clientModulesUsabilityData = WebSupport.ModuleUsabilityService.CheckClientModulesUsability(argument.ModuleNames);
                return new LiveTaskResult<ClientModulesUsabilityData>(LiveTaskResultCode.Successful)
                {
                    BusinessData = new ClientModulesUsabilityData()
                    {
                        ModuleUsages = clientModulesUsabilityData,
                        Tag = "Zego"
                    }
                };
            });
        }

        public void MinimizeLiveWindow()
        {
            LiveWindow.Minimize();
        }

        public void CloseLiveWindow()
        {
            // Stops the peak monitor that InitEngineAsync started, after the window has been
            // closed.
            LiveWindow.SafelyClose();
            DeviceServer.StopPeakMonitor();
        }

        public void OpenFeedbackWindow()
        {
            LiveWindow.OpenFeedbackWindow();
        }
        
        public void SaveQrImage(Base64 base64)
        {
            var cloudProvider = Container.Current.Get<IClassroomCloudProvider>();
            // A null value is sent on as an empty string, so the provider never receives null.
            cloudProvider.SaveQrImage(base64.Value ?? string.Empty);
        }

        public void SwitchTabItem(SwitchTabItemInfo switchTabItemInfo)
        {
            Container.Current.Get<IClassroomCloudProvider>().SwitchTabItem(switchTabItemInfo);
        }

        public Task<LiveTaskResult<EnvironmentDeployedStatusData>> GetEnvironmentDeployedStatusAsync()
        {
            return CalnelioLiveServer.GetEnvironmentDeployedStatusAsync();
        }

        public void RetryEnvironmentDeployed()
        {
            CalnelioLiveServer.RetryEnvironmentDeployed();
        }

        public Task<LiveTaskResult> GetConnectStateAsync()
        {
            return CalnelioLiveServer.GetConnectStateAsync();
        }

        public Task<LiveTaskResult> InitEngineAsync(InitEngineArgument argument)
        {
            // The peak monitor is started before the engine is set up, so microphone levels are
            // available once the live starts.
            DeviceServer.StartPeakMonitor();
            // Every live type except "AUDIO", including null, needs a video surface. The current
            // user's interaction window is created if none exists, and its native handle is passed
            // as a 64-bit number for the engine to render into.
            if (argument.LiveType != "AUDIO")
            {
                var window = LiveWindow.GetOrCreateCurrentUserInteractionWindow();
                argument.HWnd = window.GetWindowHandle().ToInt64();
            }

            // The engine also receives the room's class id, the signed-in user's resource id and
            // the room's user list.
            return CalnelioLiveServer.InitEngineAsync(argument, ClassId, ((IAccountCurrentInfo)EN.Account).CurrentUserResourceId, _liveRoom.UserInfos);
        }

        public Task<LiveTaskResult> StartLiveAsync(StartLiveArgument argument)
        {
            // Order matters: callbacks and device state are set up first, then the layout, the
            // playback path and the teacher window, and only then does the server start.
            InitializeBrowserCallback();
            InitializeDeviceWhenStartLive(argument);

            //应用交互区布局配置
            if (argument.InteractionArgs?.RemovableCameraConfig != null)
            {
                LiveWindow.UpdateTransformationService(argument.InteractionArgs.RemovableCameraConfig);
            }

            // 添加临时回放目录
            argument.LiveArgs.PlaybackPath = PlaybackServer.GetTempPlaybackPath();
            //开启录制的时候，当前流布局为录播教室会开启镜头变换导致窗口布局后续无法接收
            //关闭当前交互窗口
            if (LiveWindow.TryGetCurrentUserInteractionWindow(out var currentInteractionWindow) &&
                currentInteractionWindow.UserType == InteractionUserType.Teacher)
            {
                // Only a teacher-type window is closed here. Student windows stay open.
                LiveWindow.CloseInteractiveWindow(currentInteractionWindow.InteractiveUid);
            }

            return CalnelioLiveServer.StartLiveAsync(argument);
        }

        /// <summary>
        /// 初始化浏览器回调method
        /// </summary>
        private void InitializeBrowserCallback()
        {
            // Removing the handler before adding it keeps one subscription per source even when
            // StartLiveAsync runs more than once. Dispose removes these same handlers.
            DeviceServer.BrowserJsMethodCallback -= OnBrowserJsMethodCallback;
            DeviceServer.BrowserJsMethodCallback += OnBrowserJsMethodCallback;
            CalnelioLiveServer.BrowserJsMethodCallback -= OnBrowserJsMethodCallback;
            CalnelioLiveServer.BrowserJsMethodCallback += OnBrowserJsMethodCallback;
        }
        
        /// <summary>
        /// 当开始直播时，需要初始化设备相关信息
        /// </summary>
        private void InitializeDeviceWhenStartLive(StartLiveArgument argument)
        {
            // The peak handler is attached only for "VIDEO". For other types it is not added here,
            // but a subscription from an earlier VIDEO start stays in place.
            if (argument.LiveType == "VIDEO")
            {
                DeviceServer.AudioPeakChanged -= DeviceServerOnAudioPeakChanged;
                DeviceServer.AudioPeakChanged += DeviceServerOnAudioPeakChanged;
            }

            //此处麦克风和扬声器只要有一个不是默认设备会停止设备相关的获取音量、peak等日志；
            DeviceServer.SetVolumeNotificationAsync(argument.DeviceInfo?.MicrophoneId,
                argument.DeviceInfo?.LoudspeakerId);
            // These recorded ids are what DeviceServerOnAudioPeakChanged compares against and what
            // GetDeviceListAsync uses to move the last-used device to the top.
            DeviceServer.RecordLatestDeviceId("loudspeaker", argument.DeviceInfo?.LoudspeakerId);
            DeviceServer.RecordLatestDeviceId("microphone", argument.DeviceInfo?.MicrophoneId);
            DeviceServer.RecordLatestDeviceId("camera", argument.DeviceInfo?.CameraId);
        }

        private void OnBrowserJsMethodCallback(object? sender, BrowserJsMethodCallbackEventArgs e)
        {
            // Forwards the method name and arguments unchanged to the page.
            RaiseBrowserJsMethodCallback(e.MethodName, e.MethodArgs);
        }

        private void DeviceServerOnAudioPeakChanged(object? sender, AudioPeakChangedEventArgs e)
        {
            // The peak event can arrive on any thread, so the UI work is queued on the WPF
            // dispatcher. If there is no current Application, the update is dropped.
            Application.Current?.Dispatcher.InvokeAsync(() =>
            {
                // Only peaks from the microphone recorded when the queued work runs update the
                // volume bar. Peaks from other devices are ignored.
                if (DeviceServer.GetLatestDeviceId("microphone") == e.DeviceId)
                {
                    if (LiveWindow.TryGetCurrentUserInteractionWindow(out var myWindow))
                    {
                        // 优先使用界面的音量条
                        myWindow.UpdateView(new InteractionWindowViewModel
                        {
                            Volume = e.Peak
                        });
                    }
                }
            });
        }

        public async Task<LiveTaskResult<StopLiveData>> StopLiveAsync()
        {
            // If stopping fails, the failure is converted and returned, and the playback state is
            // left untouched.
            var result = await CalnelioLiveServer.StopLiveAsync();
            if (!result.IsSuccessful)
            {
                return result.ToLiveTaskResult<StopLiveData>();
            }

            var playbackServer = PlaybackServer;
            var successStopRecordTimeStamp = playbackServer.SuccessStopRecordTimeStamp;
            // An existing stop timestamp is kept. Only when none is set is the current local time
            // stored, so the playback time data always has an end point.
            if (successStopRecordTimeStamp == null)
            {
                successStopRecordTimeStamp = LiveTimeHelper.GetTimeStamp(DateTime.Now);
                playbackServer.SuccessStopRecordTimeStamp = successStopRecordTimeStamp;
            }
            return await PlaybackServer.GetPlaybackTimeDataAsync();
        }

        public void IMCommunicationFailed(ImCommunicationFailedArgument argument)
        {
            // Only the "Broadcast_LayoutChange" event is handled. Every other failed event is
            // ignored.
            if (argument.EventId == "Broadcast_LayoutChange")
            {
                LiveWindow.NotifyWebCameraLayoutChanged();
            }
        }

        public Task<LiveTaskResult> SetLiveStreamConfigAsync(LiveStreamConfig argument)
        {
            return CalnelioLiveServer.SetLiveStreamConfigAsync(argument);
        }

        public async Task<LiveTaskResult> SetLiveFunctionEnabledStateAsync(LiveFunctionEnabledState enabledState)
        {
            // "camera" toggles the preview, then attaches the window handle before the request
            // goes to the server. "cameraTransform" is handled locally and not forwarded.
            // "microphone" updates the mute view and is forwarded. Any other name goes to the
            // server unchanged.
            if (enabledState.FunctionName == "camera")
            {
                //这里仅处理预览状态，外部从入口控制镜头开关
                LiveWindow.ChangePreviewEnableState(enabledState.IsEnabled);
                //开关镜头时同时传hWnd给自研处理镜头（目前仅处理移动镜头）
                //获取当前窗口
                LiveWindow.TryGetCurrentUserInteractionWindow(out var currentWindow);
                // The preview state has already been changed by this point, even when the method
                // goes on to fail because there is no window.
                if (currentWindow != null)
                {
                    enabledState.Data = new MuteCameraData
                    {
                        Handle = new WindowInteropHelper(currentWindow.Self).EnsureHandle().ToInt64()
                    };
                }
                else
                {
                    return new LiveTaskResult(LiveTaskResultCode.Fail, "当前用户窗口不存在");
                }
            }
            else if (enabledState.FunctionName == "cameraTransform")
            {
                LiveWindow.ChangeCameraTransformEnableState(enabledState.IsEnabled);
                // Returns without calling the server.
                return new LiveTaskResult(LiveTaskResultCode.Successful);
            }
            else if (enabledState.FunctionName == "microphone")
            {
                // 此处只作为本地通知外部麦克风的开关，IsMute状态需要发iM到观看端并获取新的当前状态(但移动端和PC拉流端无法设置麦克风关时的状态)
                if (LiveWindow.TryGetCurrentUserInteractionWindow(out var currentWindow))
                {
                    // IsMute is the inverse of IsEnabled, so enabling the microphone clears the
                    // mute icon.
                    currentWindow.UpdateView(new InteractionWindowViewModel
                    {
                        IsMute = !enabledState.IsEnabled
                    });
                }
            }

            return await CalnelioLiveServer.SetLiveFunctionEnabledStateAsync(enabledState);
        }

        public void UpdateLiveLayout(LiveLayoutConfig layoutConfig)
        {
            // LayoutData is read without a null check. Rect and TransformInfos are checked only
            // for the layout type that uses them.
            var rect = layoutConfig.LayoutData.Rect;
            var transformInfos = layoutConfig.LayoutData.TransformInfos;
            // "cameraRect" and "transformRange" both need Rect, and "transformInfo" needs
            // TransformInfos. An unknown type or missing data does nothing.
            if (layoutConfig.LayoutType == "cameraRect" && rect != null)
            {
                LiveWindow.UpdateCameraBarLocation(rect.X, rect.Y, rect.Width, rect.Height);
            }
            else if (layoutConfig.LayoutType == "transformRange" && rect != null)
            {
                LiveWindow.UpdateInteractionWindowTransformArea(rect.X, rect.Y, rect.Width, rect.Height);
            }
            else if (layoutConfig.LayoutType == "transformInfo" && transformInfos != null)
            {
                LiveWindow.UpdateInteractionWindowTransformInfo(transformInfos);
            }
        }

        public Task<LiveTaskResult> ResetLiveLayoutAsync(InteractionWindowResetInfo info)
        {
            return LiveWindow.ResetInteractionWindowAsync(info);
        }

        public Task<LiveTaskResult> SetLiveResolutionAsync(LiveResolutionConfig config)
        {
            return CalnelioLiveServer.SetLiveResolutionAsync(config);
        }

        public Task<LiveTaskResult> SetDataReportConfigAsync(DataReportConfig config)
        {
            return CalnelioLiveServer.SetDataReportConfigAsync(config);
        }

        public async Task<LiveTaskResult<DeviceCollection>> GetDeviceListAsync(GetDeviceListArgument argument)
        {
            var result = await CalnelioLiveServer.GetDeviceListAsync(argument);
            if (result.IsSuccessful)
            {
                // On success, the device last recorded for this type is moved to the top of the
                // returned list. A failed result is returned as it is.
                DeviceServer.TryPutLatestDeviceOnTop(argument.DeviceType, result.BusinessData);
            }

            return result;
        }

        public Task<LiveTaskResult> ChangeDeviceAsync(GeneralDeviceArgument argument)
        {
            // The id is recorded before the server call, so it stays recorded even if the change
            // fails.
            DeviceServer.RecordLatestDeviceId(argument.DeviceType, argument.Id);
            return CalnelioLiveServer.ChangeDeviceAsync(argument);
        }

        public Task<LiveTaskResult> CheckDeviceAvailabilityAsync(GeneralDeviceArgument argument)
        {
            return CalnelioLiveServer.CheckDeviceAvailabilityAsync(argument);
        }

        public async Task<LiveTaskResult<LiveDeviceSettingInfo>> GetDeviceSettingAsync(GeneralDeviceArgument argument)
        {
            // The volume is queried before the device type is checked, so an unsupported type
            // still triggers a volume query and fails only after it succeeds.
            var volumeDetectionResult = await AudioDeviceHelper.GetDeviceVolumeAsync(argument.Id);
            if (!volumeDetectionResult.IsSuccessful)
            {
                return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.GetDeviceSettingFailed, $"获取设备{argument.Id}音量信息失败！{volumeDetectionResult.Message}");
            }

            var settingInfo = new LiveDeviceSettingInfo { Volume = volumeDetectionResult.Volume };
            if (argument.DeviceType == "microphone")
            {
                // A failed gain query is reported to the device log, but the method still returns
                // success with the volume. EnhanceInfo is then null and EnhanceSupported is false.
                var result = await CalnelioLiveServer.GetDeviceSettingAsync(argument);
                if (!result.IsSuccessful)
                {
                    var reportData = LiveReportDataFactory.GetClientReportData(ClassId, result, "获取麦克风增益信息失败");
                    reportData.ReportDeviceLog();
                }
                //拿到增益信息后并赋值给返回的结果
                settingInfo.EnhanceInfo = result.BusinessData?.EnhanceInfo;
                settingInfo.EnhanceSupported = result.BusinessData?.EnhanceSupported ?? false;
                return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.Successful)
                {
                    BusinessData = settingInfo
                };
            }
            
            // A loudspeaker returns the volume only and has no gain data.
            if(argument.DeviceType == "loudspeaker")
            {
                return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.Successful)
                {
                    BusinessData = settingInfo
                };
            }

            return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.NotSupportedDeviceType,
                $"使用了不支持的设备类型{argument.DeviceType}");
        }

        public async Task<LiveTaskResult> SetDeviceSettingAsync(SetDeviceSettingArgument argument)
        {
            // Only "microphone" and "loudspeaker" are accepted. Any other type fails before the
            // device is touched.
            if (argument.DeviceType != "microphone" && argument.DeviceType != "loudspeaker")
            {
                return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.NotSupportedDeviceType,
                    $"使用了不支持的设备类型{argument.DeviceType}");
            }
            // A null Volume leaves the device volume unchanged. A failed volume change stops the
            // method before any gain change.
            if (argument.Volume != null)
            {
                var deviceSetResult = await AudioDeviceHelper.SetDeviceVolumeAsync(argument.Id, argument.Volume.Value);
                if (!deviceSetResult.IsSuccessful)
                {
                    return new LiveTaskResult<LiveDeviceSettingInfo>(LiveTaskResultCode.GetDeviceSettingFailed, $"设置设备{argument.Id}音量信息失败！{deviceSetResult.Message}");
                }
            }
            // The gain change applies only to microphones and its server result is returned. A
            // loudspeaker request with Enhance set skips it and returns success.
            if (argument.DeviceType == "microphone" && argument.Enhance != null)
            {
                //执行设备增益操作
                return await CalnelioLiveServer.SetDeviceSettingAsync(argument);
            }
            
            return new LiveTaskResult(LiveTaskResultCode.Successful);
        }

        public LiveTaskResult<AudioDevicePeaksInfo> GetAudioDevicePeaks(GeneralDeviceArgument argument)
        {
            return DeviceServer.GetMicrophonePeaksAsync(argument.Id);
        }

        public Task<LiveTaskResult> StartDeviceTestAsync(DeviceTestArgument argument)
        {
            // The device server's test media path always replaces any path the caller sent.
            argument.TestMediaPath = DeviceServer.TestMediaPath;
            return CalnelioLiveServer.StartDeviceTestAsync(argument);
        }

        public Task<LiveTaskResult> StopDeviceTestAsync()
        {
            return CalnelioLiveServer.StopDeviceTestAsync();
        }

        public Task StartPlayTestAudioAsync(GeneralDeviceArgument argument)
        {
            return DeviceServer.StartPlayMicrophonePeakTestAsync(argument);
        }

        public void StopPlayTestAudio()
        {
            DeviceServer.StopPlayMicrophonePeakTest();
        }

        public async Task<LiveTaskResult<LiveConsumptionInfo>> GetConsumptionInfoAsync()
        {
            // CPU and RAM figures are read on a thread-pool thread, and the wait is bounded to 30
            // seconds by TimeoutAfter.
            var data = await Task.Run(() =>
            {
                return  new LiveConsumptionInfo()
                {
                    Cpu = ComputerUtils.CpuCost,
                    Ram = ComputerUtils.RamCost
                };
            }).TimeoutAfter(TimeSpan.FromSeconds(30));

            return new LiveTaskResult<LiveConsumptionInfo>(LiveTaskResultCode.Successful)
            {
                BusinessData = data
            };
        }

        public Task<LiveTaskResult> UpdateInteractionUsersAsync(InteractionUserChangedInfo userChangedInfo)
        {
            return CalnelioLiveServer.UpdateInteractionUsersAsync(userChangedInfo);
        }

        public void ShowVideoInteractionWindow(InteractionWindowViewModel viewModel)
        {
            LiveWindow.ShowOrUpdateInteractiveWindow(viewModel);
        }

        public void CloseVideoInteractionWindow(UserInfo userInfo)
        {
            LiveWindow.CloseInteractiveWindow(userInfo.Uid);
        }

        // 回放
        public Task<LiveTaskResult<LivePlaybackTotalTime>> StartUploadPlaybackAsync(LivePlaybackArgsData playbackArgs)
        {
            return PlaybackServer.StartUploadPlaybackAsync(playbackArgs);
        }

        public Task<LiveTaskResult> CancelUploadPlaybackAsync()
        {
            return PlaybackServer.CancelUploadPlaybackAsync();
        }

        public Task<LiveTaskResult<LivePlaybackUploadProgress>> GetUploadProgressAsync()
        {
            return PlaybackServer.GetUploadProgressAsync();
        }

        public Task<ReturnValue<OpenLocalFileDialogResult>> OpenFileDialogAsync(OpenLocalFileDialogArgument argument)
        {
            return WebSupport.FileService.OpenFileDialogAsync(argument);
        }

        public Task<ReturnValue<LocalFileUploadResult>> UploadFileAsync(LocalFileUploadArgument argument)
        {
            return WebSupport.FileService.UploadLocalFileAsync(argument);
        }

        public ReturnValue CancelUploadFileAsync(LocalFileCancelUploadArgument argument)
        {
            return WebSupport.FileService.CancelUploadLocalFile(argument);
        }

        public ReturnValue<ConvertDocumentResponseData> ConvertDocumentAsync(
            ConvertDocumentRequestArgument requestArgument)
        {
            // The config is built again on each call from the current account token and edition
            // info, so each conversion uses the values current at that moment.
            var conversionConfig = new ConversionServiceConfig
            {
                Host = CustomText.EduHost,
                UserToken = ((IAccountCurrentInfo)EN.Account).CurrentUserToken,
                WebAppVersion = EN.Info.Version,
                WebAppCode = CustomEdition.Current.Info.WebAppCode,
                WebAppBrand = CustomEdition.Current.Info.WebAppBrand,
            };
            // Removing before adding keeps a single progress subscription however many conversions
            // are started.
            ConversionManager.ConversionStateChanged -= OnConversionStateChanged;
            ConversionManager.ConversionStateChanged += OnConversionStateChanged;
            return ConversionManager.ConvertFile(requestArgument, conversionConfig);
        }

        public ReturnValue<ConversionProgressData> GetDocumentConversionProgressAsync(
            ConvertProgressRequestArgument requestArgument)
        {
            return ConversionManager.GetDocumentConversionProgress(requestArgument.ConvertId);
        }

        public ReturnValue<IList<ConversionProgressData>> GetAllDocumentConversionProgressAsync()
        {
            return ConversionManager.GetAllDocumentConversionProgress();
        }

        private void OnConversionStateChanged(object sender, ConversionStateChangedEventArgs e)
        {
            // The progress data is serialized to JSON and passed as the single argument of the
            // page's progress function.
            RaiseBrowserJsMethodCallback("NotifyUpdateDocumentConversionProgressAsync", JsonConvert.SerializeObject(e.ProgressData));
        }

        private void RaiseBrowserJsMethodCallback(string methodName, string? methodArgs)
        {
            // With null arguments, the JS method is invoked with no arguments. An empty string is
            // still passed on as an argument.
            if (methodArgs == null)
            {
                LiveWindow.InvokeJsMethod(methodName);
            }
            else
            {
                LiveWindow.InvokeJsMethod(methodName, methodArgs);
            }
        }

        #region LiveRoomProxy

        /// <summary>
        /// Each property is read through the room every time, so it reflects the room's current
        /// window and services.
        /// </summary>
        public string ClassId => _liveRoom.ClassId;

        public ILiveWindow LiveWindow => _liveRoom.LiveWindow;

        public ICalnelioLiveServer CalnelioLiveServer => _liveRoom.LiveService.CalnelioLiveServer;

        public IPlaybackServer PlaybackServer => _liveRoom.LiveService.PlaybackServer;
        public IDeviceServer DeviceServer => _liveRoom.LiveService.DeviceServer;

        public IConversionManager ConversionManager => _liveRoom.LiveService.ConversionManager;

        #endregion

        public void Dispose()
        {
            // Detaches all four handlers that this class subscribes. The services themselves are
            // not disposed here.
            DeviceServer.AudioPeakChanged -= DeviceServerOnAudioPeakChanged;
            DeviceServer.BrowserJsMethodCallback -= OnBrowserJsMethodCallback;
            CalnelioLiveServer.BrowserJsMethodCallback -= OnBrowserJsMethodCallback;
            ConversionManager.ConversionStateChanged -= OnConversionStateChanged;
        }
    }
}
