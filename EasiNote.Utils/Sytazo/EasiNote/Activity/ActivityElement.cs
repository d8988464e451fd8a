using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Activity
{
    /// <summary>
    /// 页面上的课堂活动元素
    /// </summary>
    public class ActivityElement : Element
    {
    }
}
