using System.Windows.Controls;

namespace Sytazo.EasiUI.Controls
{
    /// <summary>
    /// 提示，外观由主题中以此类型为键的样式决定
    /// </summary>
    public class EasiToolTip : ToolTip
    {
    }
}
