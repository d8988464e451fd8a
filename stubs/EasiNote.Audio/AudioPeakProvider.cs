// Stand-in for the microphone peak meter of the audio device library: no capture device can be
// opened here, so there are no peaks and the event is never raised.
namespace EasiNote.Audio;

/// <summary>
/// 麦克风音量峰值
/// </summary>
public class AudioPeakProvider : IDisposable
{
#pragma warning disable CS0067 // No device, no peaks.
    public event EventHandler<AudioPeakChangedEventArgs>? AudioPeakChanged;
#pragma warning restore CS0067

    public void StartPeakMonitor()
    {
    }

    public void StopPeakMonitor()
    {
    }

    /// <summary>
    /// 最近的峰值；没有该设备时为 null
    /// </summary>
    public float[]? GetLatestPeaks(string deviceId) => null;

    public void Dispose()
    {
    }
}
