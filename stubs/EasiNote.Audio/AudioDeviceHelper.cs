// Stand-in for the device volume part of the audio device library: no sound device can be reached
// here, so muting does nothing and reading, setting or watching a device's volume fails with a
// message.
namespace EasiNote.Audio;

/// <summary>
/// 音频设备的静音与音量监控
/// </summary>
public static class AudioDeviceHelper
{
#pragma warning disable CS0067 // No device, no volume changes.
    public static event EventHandler<VolumeChangedArgs>? MicrophoneVolumeChangedNotify;

    public static event EventHandler<VolumeChangedArgs>? LoudspeakerVolumeChangedNotify;
#pragma warning restore CS0067

    public static Task SetDeviceMuteAsync(string deviceId, bool isMute) => Task.CompletedTask;

    public static Task<AudioDeviceResult> SetMicrophoneVolumeNotificationAsync(string deviceId) => Task.FromResult(NoDevice(deviceId));

    public static Task<AudioDeviceResult> SetLoudspeakerVolumeNotificationAsync(string deviceId) => Task.FromResult(NoDevice(deviceId));

    public static Task<AudioDeviceResult> GetDeviceVolumeAsync(string deviceId) => Task.FromResult(NoDevice(deviceId));

    public static Task<AudioDeviceResult> SetDeviceVolumeAsync(string deviceId, float volume) => Task.FromResult(NoDevice(deviceId));

    public static void RemoveMicrophoneVolumeNotification()
    {
    }

    public static void RemoveLoudspeakerVolumeNotification()
    {
    }

    private static AudioDeviceResult NoDevice(string deviceId) => new() { Message = $"No audio device {deviceId} on this machine." };
}

/// <summary>
/// 音频设备操作的结果
/// </summary>
public class AudioDeviceResult
{
    public bool IsSuccessful { get; set; }

    public string? Message { get; set; }

    /// <summary>
    /// 读到的音量
    /// </summary>
    public double Volume { get; set; }
}

/// <summary>
/// 设备音量改变
/// </summary>
public class VolumeChangedArgs : EventArgs
{
    public VolumeChangedArgs(string deviceId, float volume)
    {
        DeviceId = deviceId;
        Volume = volume;
    }

    public string DeviceId { get; }

    public float Volume { get; }
}
