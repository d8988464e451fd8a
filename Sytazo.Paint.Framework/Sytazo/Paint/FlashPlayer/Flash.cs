using Sytazo.Paint.Framework;

namespace Sytazo.Paint.FlashPlayer
{
    /// <summary>
    /// 页面上的 Flash 元素
    /// </summary>
    public class Flash : Element
    {
    }
}
