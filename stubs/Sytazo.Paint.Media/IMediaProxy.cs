// Stand-in for the media playback contracts of the paint framework's media module: the host
// registers an IMediaProxy in the container, and callers play a file through its adapter.
namespace Sytazo.Paint.Media;

/// <summary>
/// 提供媒体播放器
/// </summary>
public interface IMediaProxy
{
    IMediaAdapter GetMediaAdapter();
}

/// <summary>
/// 一个媒体播放器
/// </summary>
public interface IMediaAdapter
{
    Uri? Source { get; set; }

    void Play();

    void Stop();

    /// <summary>
    /// 关闭媒体，释放文件
    /// </summary>
    void Close();
}
