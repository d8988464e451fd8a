namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// Gurnet 开关按钮，外观沿用系统开关按钮样式
    /// </summary>
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}
