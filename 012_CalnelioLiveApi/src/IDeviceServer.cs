using Sytazo.EasiNote.Web;
using EasiNote.Audio;

namespace Calnelio.Live.Api;

/// <summary>
/// 麦克风和扬声器设备服务接口
/// </summary>
public interface IDeviceServer : IDisposable
{
    /// <summary>
    /// 本地静态音频文件路径
    /// </summary>
    string? TestMediaPath { get; }

    /// <summary>
    /// 接收网页相关事件
    /// </summary>
    event EventHandler<Sytazo.EasiNote.Web.BrowserJsMethodCallbackEventArgs>? BrowserJsMethodCallback;

    /// <summary>
    /// 麦克风峰值改变事件
    /// </summary>
    event EventHandler<AudioPeakChangedEventArgs>? AudioPeakChanged;

    /// <summary>
    /// 开始监听峰值
    /// </summary>
    void StartPeakMonitor();

    /// <summary>
    /// 停止监听峰值
    /// </summary>
    void StopPeakMonitor();

    /// <summary>
    /// 获取麦克风峰值
    /// </summary>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    LiveTaskResult<AudioDevicePeaksInfo> GetMicrophonePeaksAsync(string deviceId);

    /// <summary>
    /// 开始播放麦克风峰值测试
    /// </summary>
    Task StartPlayMicrophonePeakTestAsync(GeneralDeviceArgument argument);

    /// <summary>
    /// 停止播放麦克风峰值测试
    /// </summary>
    void StopPlayMicrophonePeakTest();

    /// <summary>
    /// 设置音量监视器
    /// </summary>
    /// <param name="microphoneId"></param>
    /// <param name="loudspeakerId"></param>
    /// <returns></returns>
    Task SetVolumeNotificationAsync(string microphoneId, string loudspeakerId);

    /// <summary>
    /// 记录最新使用的本地设备 Id,提供设备选择优先补充功能入参
    /// </summary>
    /// <param name="deviceType"></param>
    /// <param name="deviceId"></param>
    void RecordLatestDeviceId(string deviceType, string deviceId);

    /// <summary>
    /// 获取最新使用的本地设备 Id，提供设备选择优先补充功能入参
    /// </summary>
    /// <param name="deviceType"></param>
    /// <returns></returns>
    string? GetLatestDeviceId(string deviceType);

    /// <summary>
    /// Returns whether the last device recorded for this type was found in the collection and moved
    /// to the front of it.
    /// </summary>
    bool TryPutLatestDeviceOnTop(string deviceType, DeviceCollection deviceCollection);
}
