namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// 以图标为内容的 Gurnet 按钮，例如窗口与对话框的关闭按钮
    /// </summary>
    public class IconButton : Button
    {
    }
}
