namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// Gurnet 单选按钮，外观沿用系统单选按钮样式
    /// </summary>
    public class RadioButton : System.Windows.Controls.RadioButton
    {
    }
}
