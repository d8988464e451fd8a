namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// Gurnet 按钮，外观沿用系统按钮样式
    /// </summary>
    public class Button : System.Windows.Controls.Button
    {
    }
}
