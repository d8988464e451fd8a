namespace EasiNote.Audio;

/// <summary>
/// 音频设备峰值改变的事件参数
/// </summary>
public class AudioPeakChangedEventArgs : EventArgs
{
    /// <summary>
    /// 构造峰值改变的事件参数
    /// </summary>
    public AudioPeakChangedEventArgs(string deviceId, float peak)
    {
        DeviceId = deviceId;
        Peak = peak;
    }

    /// <summary>
    /// 设备 Id
    /// </summary>
    public string DeviceId { get; }

    /// <summary>
    /// 峰值（0~1）
    /// </summary>
    public float Peak { get; }
}
