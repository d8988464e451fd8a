using Sytazo.Paint.Framework;

namespace Sytazo.Paint.UI
{
    /// <summary>
    /// 页面上承载用户界面的元素
    /// </summary>
    public class UIContainer : Element
    {
    }
}
