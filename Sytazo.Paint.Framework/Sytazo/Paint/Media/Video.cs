using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Media
{
    /// <summary>
    /// 页面上的视频元素
    /// </summary>
    public class Video : Element
    {
    }
}
