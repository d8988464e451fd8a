namespace Sytazo.Paint
{
    /// <summary>
    /// 音频、视频等媒体元素
    /// </summary>
    public interface IMedia
    {
    }
}
