using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 选择框上的拖动块：透明、铺满所在区域，只负责接收拖动
    /// </summary>
    public class SelectorFrameThumb : Thumb
    {
        public SelectorFrameThumb()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            Template = new ControlTemplate(typeof(Thumb)) { VisualTree = border };
        }
    }
}
