using System.Windows.Controls;

namespace Sytazo.EasiUI.Controls
{
    /// <summary>
    /// 图片按钮，外观由主题中以此类型为键的样式决定
    /// </summary>
    public class ImageButton : Button
    {
    }
}
