/*
 * Provides the device features of a live class. Microphone level peaks come from an
 * AudioPeakProvider. A microphone test clip plays through a media adapter that is fetched on the
 * UI dispatcher. Microphone and speaker volume changes are forwarded to the browser as
 * NotifyUpdateDeviceSetting calls. The last chosen device id for each device type is kept in user
 * configuration, so device lists can show it first. Volume events reach the browser only after
 * SetVolumeNotificationAsync has succeeded for that device. Dispose removes those subscriptions
 * and disposes the peak provider.
 */
#pragma warning disable CA1506, CA1846 // 优化摆烂

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Threading;
using Sytazo.Configurations;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.Paint.Media;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using EasiNote.Audio;
using EasiNote.IndependentUpload;
using Calnelio.Live.Api;
using Newtonsoft.Json;
using Path = System.IO.Path;
using DeviceType = Calnelio.Live.Api.LiveDeviceTypes;
using IEasiNoteJsInvoke = Calnelio.Live.Api.LiveWebMethods;
using static Sytazo.EasiNote.EN;
#pragma warning disable CS0436

namespace Calnelio.Live.Server;

#pragma warning disable CA1506
public class DeviceServer : ServerBase, IDeviceServer, IDisposable
{
    /// <summary>
    /// The class id is attached to every device and diagnostic report this class sends.
    /// </summary>
    private readonly string _classId;
    private readonly AudioPeakProvider _peakProvider;
    /// <summary>
    /// Stays null until the dispatcher has run the constructor's queued lambda.
    /// </summary>
    private IMediaAdapter _mediaPlayer;

    public DeviceServer(string classId)
    {
        _classId = classId;
        _peakProvider = new();
        // Queued rather than run directly, so the constructor returns before the adapter exists.
        // Without a current Application the adapter is never set, and the test-playback methods do
        // nothing.
        Application.Current?.Dispatcher.InvokeAsync(() => { _mediaPlayer = Sytazo.Composition.Container.Current.Get<IMediaProxy>().GetMediaAdapter(); });
    }

    /// <summary>
    /// 开启麦克分贝监控。
    /// </summary>
    public void StartPeakMonitor()
    {
        _peakProvider.StartPeakMonitor();
    }

    /// <summary>
    /// 关闭麦克分贝监控。
    /// </summary>
    public void StopPeakMonitor()
    {
        _peakProvider.StopPeakMonitor();
    }

    /// <summary>
    /// 当分贝发生变化时触发。
    /// </summary>
    public event EventHandler<AudioPeakChangedEventArgs> AudioPeakChanged
    {
        // The accessors forward straight to the provider, so the provider holds the subscribers.
        add => _peakProvider.AudioPeakChanged += value;
        remove => _peakProvider.AudioPeakChanged -= value;
    }

    /// <summary>
    /// 获取音量可视化数据。
    /// </summary>
    public LiveTaskResult<AudioDevicePeaksInfo> GetMicrophonePeaksAsync(string deviceId)
    {
        try
        {
            // If the provider returns no peaks, ten zero values are sent instead. The result is
            // then Interval 100 with a list of ten 0s.
            float[] peaks = _peakProvider?.GetLatestPeaks(deviceId) ?? new float[10];
            return new(LiveTaskResultCode.None)
            {
                BusinessData = new()
                {
                    Interval = 100,
                    Peaks = peaks.ToList()
                }
            };
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            // Exceptions are logged and returned as an OtherError result carrying the message, so
            // they do not propagate to the caller.
            return new(LiveTaskResultCode.OtherError, ex.Message);
        }
    }

    public string TestMediaPath => Path.Combine(Sytazo.EasiNote.EN.Path.TempFolder, "MicrophonePeakTest.mp4");

    /// <summary>
    /// 播放麦克峰值测试音频。
    /// </summary>
    public async Task StartPlayMicrophonePeakTestAsync(GeneralDeviceArgument argument)
    {
        // With no test file, a device log is reported and the method returns before the microphone
        // is unmuted.
        if (!File.Exists(TestMediaPath))
        {
            // 没有麦克风峰值测试所需的采集文件
            LiveReportDataFactory.GetClientReportData(_classId, TestMediaPath, "播放麦克风音量测试失败，音频文件不存在。", nameof(this.StartPlayMicrophonePeakTestAsync)).ReportDeviceLog();
            return;
        }

        // The chosen device is unmuted before anything plays.
        await AudioDeviceHelper.SetDeviceMuteAsync(argument.Id, false);

        if (_mediaPlayer is not null)
        {
            // Any earlier playback is stopped and closed before the source is replaced, so
            // repeated calls restart the clip from a fresh source.
            StopPlayMicrophonePeakTest();
            _mediaPlayer.Source = new(TestMediaPath);
            _mediaPlayer.Play();
        }
    }

    /// <summary>
    /// 停止麦克峰值测试音频。
    /// </summary>
    public void StopPlayMicrophonePeakTest()
    {
        // Both calls do nothing while the adapter is still unassigned.
        _mediaPlayer?.Stop();
        _mediaPlayer?.Close();
    }

    /// <summary>
    /// 监控客户端的音量变化，发生变化时回调通知浏览器。
    /// </summary>
    public async Task SetVolumeNotificationAsync(string microphoneId, string loudspeakerId)
    {
        // Microphone and speaker are handled independently. A blank id skips that device. Each
        // block catches its own exceptions, so a microphone failure still lets the speaker be set
        // up.
        if (!string.IsNullOrWhiteSpace(microphoneId))
        {
            try
            {
                // Because of ConfigureAwait(false), the subscription and the reports after this
                // await may run on a thread-pool thread.
                var microphoneResult = await AudioDeviceHelper.SetMicrophoneVolumeNotificationAsync(microphoneId)
                    .ConfigureAwait(false);
                if (microphoneResult.IsSuccessful)
                {
                    // 此事件可能未解绑
                    AudioDeviceHelper.MicrophoneVolumeChangedNotify -= OnMicrophoneVolumeChangedNotify;
                    // Removing the handler before adding it keeps exactly one subscription when
                    // this method is called repeatedly.
                    AudioDeviceHelper.MicrophoneVolumeChangedNotify += OnMicrophoneVolumeChangedNotify;
                }
                else
                {
                    // 非预期的设备监控信息
                    LiveReportDataFactory.GetClientReportData(_classId, "设备：" + microphoneId + ", " + JsonConvert.SerializeObject(microphoneResult), "客户端设置麦克风音量变化监控", nameof(this.SetVolumeNotificationAsync)).ReportDeviceLog();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // The whole exception is serialized to JSON into the device report together with
                // the device id.
                LiveReportDataFactory.GetClientReportData(_classId, "设备：" + microphoneId + ", " + JsonConvert.SerializeObject(ex), "客户端设置麦克风音量变化监控", nameof(this.SetVolumeNotificationAsync)).ReportDeviceLog();
            }
        }

        if (!string.IsNullOrWhiteSpace(loudspeakerId))
        {
            try
            {
                var loudspeakerResult = await AudioDeviceHelper.SetLoudspeakerVolumeNotificationAsync(loudspeakerId)
                    .ConfigureAwait(false);
                if (loudspeakerResult.IsSuccessful)
                {
                    // 此事件可能未解绑
                    AudioDeviceHelper.LoudspeakerVolumeChangedNotify -= OnLoudspeakerVolumeChangedNotify;
                    AudioDeviceHelper.LoudspeakerVolumeChangedNotify += OnLoudspeakerVolumeChangedNotify;
                }
                else
                {
                    // 非预期的设备监控信息
                    LiveReportDataFactory.GetClientReportData(_classId, "设备：" + loudspeakerId + ", " + JsonConvert.SerializeObject(loudspeakerResult), "客户端设置扬声器音量变化监控", nameof(this.SetVolumeNotificationAsync)).ReportDeviceLog();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                LiveReportDataFactory.GetClientReportData(_classId, "设备：" + loudspeakerId + ", " + JsonConvert.SerializeObject(ex), "客户端设置扬声器音量变化监控", nameof(this.SetVolumeNotificationAsync)).ReportDeviceLog();
            }
        }
    }

    /// <summary>
    /// 取消客户端的音量变化监控。
    /// </summary>
    private void RemoveVolumeNotification()
    {
        // Stops both helper-side monitors and then detaches both handlers. Dispose is its only
        // caller.
        AudioDeviceHelper.RemoveMicrophoneVolumeNotification();
        AudioDeviceHelper.RemoveLoudspeakerVolumeNotification();
        AudioDeviceHelper.MicrophoneVolumeChangedNotify -= OnMicrophoneVolumeChangedNotify;
        AudioDeviceHelper.LoudspeakerVolumeChangedNotify -= OnLoudspeakerVolumeChangedNotify;
    }

    /// <summary>
    /// 监听麦克风音量变化。
    /// </summary>
    private void OnMicrophoneVolumeChangedNotify(object? sender, VolumeChangedArgs volumeChangedArgs)
    {
        // Tags the change as a microphone change. The payload is built by the three-argument
        // overload below.
        this.RaiseBrowserJsMethodCallbackEvent(nameof(IEasiNoteJsInvoke.NotifyUpdateDeviceSetting), volumeChangedArgs, DeviceType.Microphone);
    }

    /// <summary>
    /// 监听扬声器音量变化。
    /// </summary>
    private void OnLoudspeakerVolumeChangedNotify(object? sender, VolumeChangedArgs volumeChangedArgs)
    {
        // The same path as the microphone handler, but tagged as a loudspeaker change.
        this.RaiseBrowserJsMethodCallbackEvent(nameof(IEasiNoteJsInvoke.NotifyUpdateDeviceSetting), volumeChangedArgs, DeviceType.Loudspeaker);
    }

    /// <summary>
    /// Builds the browser payload from the volume event. For example, device "m1" at volume 50
    /// gives DeviceType Microphone, Id "m1" and Volume.Value 50. The payload is then handed to the
    /// two-argument overload.
    /// </summary>
    private void RaiseBrowserJsMethodCallbackEvent(string methodName, VolumeChangedArgs volumeChangedArgs, string deviceType)
    {
        var updateVolumeInfo = new UpdateDeviceSettingInfo()
        {
            DeviceType = deviceType,
            Id = volumeChangedArgs.DeviceId,
            Volume = new()
            {
                Value = volumeChangedArgs.Volume,
            }
        };

        this.RaiseBrowserJsMethodCallbackEvent(methodName, updateVolumeInfo);
    }

    /// <summary>
    /// 缓存变更型设备的最近选择。
    /// </summary>
    public void RecordLatestDeviceId(string deviceType, string deviceId)
    {
        // Types other than microphone, camera and loudspeaker are ignored without any error.
        switch (deviceType)
        {
            case DeviceType.Microphone:
                // Stored in user configuration, so the choice is kept beyond this object.
                UserConfigs.Of<DeviceConfiguration>().LatestMicrophoneId = deviceId;
                break;
            case DeviceType.Camera:
                UserConfigs.Of<DeviceConfiguration>().LatestCameraId = deviceId;
                break;
            case DeviceType.Loudspeaker:
                UserConfigs.Of<DeviceConfiguration>().LatestLoudspeaker = deviceId;
                break;
        }
    }

    /// <summary>
    /// 获取变更型设备的最近选择。
    /// </summary>
    public string? GetLatestDeviceId(string deviceType) => deviceType switch
    {
        DeviceType.Microphone => UserConfigs.Of<DeviceConfiguration>().LatestMicrophoneId,
        DeviceType.Camera => UserConfigs.Of<DeviceConfiguration>().LatestCameraId,
        DeviceType.Loudspeaker => UserConfigs.Of<DeviceConfiguration>().LatestLoudspeaker,
        _ => null,
    };

    /// <summary>
    /// 优先展示上次使用的设备，若设备不存在则返回 false。
    /// </summary>
    public bool TryPutLatestDeviceOnTop(string deviceType, DeviceCollection? deviceCollection)
    {
        var deviceInfos = deviceCollection?.DeviceInfos;
        if (deviceInfos is null)
        {
            return false;
        }

        // An unknown device type, or one with no recorded choice, gives a blank id and ends here
        // with false.
        var deviceId = this.GetLatestDeviceId(deviceType);
        if (string.IsNullOrWhiteSpace(deviceId))
        {
            return false;
        }

        // Only an exact Id match counts, and the first match wins.
        var deviceInfo = deviceInfos.FirstOrDefault(x => x.Id == deviceId);
        if (deviceInfo is null)
        {
            // 设备未找到。
            return false;
        }

        // The caller's list is reordered in place. With [A, B, C] and C as the latest choice, it
        // becomes [C, A, B].
        deviceInfos.Remove(deviceInfo);
        deviceInfos.Insert(0, deviceInfo);
        return true;
    }

    public void Dispose()
    {
        // Detaches the volume handlers first, then releases the peak provider.
        this.RemoveVolumeNotification();
        _peakProvider.Dispose();
    }
}

/// <summary>
/// 设备相关配置。
/// </summary>
internal sealed class DeviceConfiguration : ComplexConfiguration
{
    /// <summary>
    /// 麦克风 Id。
    /// </summary>
    public string? LatestMicrophoneId
    {
        // Each property reads and writes through the base class's JSON accessors, which is how
        // RecordLatestDeviceId persists its value.
        get => GetJsonValue<string>();
        set => SetJsonValue(value);
    }

    /// <summary>
    /// 摄像头 Id。
    /// </summary>
    public string? LatestCameraId
    {
        get => GetJsonValue<string>();
        set => SetJsonValue(value);
    }

    /// <summary>
    /// 扬声器 Id。
    /// </summary>
    public string? LatestLoudspeaker
    {
        get => GetJsonValue<string>();
        set => SetJsonValue(value);
    }
}
