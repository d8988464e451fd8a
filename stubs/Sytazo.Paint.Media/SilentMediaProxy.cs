// Stand-in for the media player (a device): a plain player with no sound output. It takes the
// source it is given and plays nothing; closing it lets go of the source.
namespace Sytazo.Paint.Media;

/// <summary>
/// 提供没有声音输出的播放器
/// </summary>
public class SilentMediaProxy : IMediaProxy
{
    public IMediaAdapter GetMediaAdapter() => new SilentMediaAdapter();
}

/// <summary>
/// 没有声音输出的播放器：不播放任何声音
/// </summary>
public class SilentMediaAdapter : IMediaAdapter
{
    public Uri? Source { get; set; }

    public void Play()
    {
    }

    public void Stop()
    {
    }

    public void Close() => Source = null;
}
