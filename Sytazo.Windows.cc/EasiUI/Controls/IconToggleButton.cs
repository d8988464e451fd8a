using System.Windows.Controls.Primitives;

namespace Sytazo.EasiUI.Controls
{
    /// <summary>
    /// 图标开关按钮，外观由主题中以此类型为键的样式决定
    /// </summary>
    public class IconToggleButton : ToggleButton
    {
    }
}
