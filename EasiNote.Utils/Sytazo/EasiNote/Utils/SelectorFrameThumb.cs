using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 选择框上的拖动块：几乎透明（透明度 1/255，在透明窗口中也能接收输入）、铺满所在区域，只负责接收拖动
    /// </summary>
    public class SelectorFrameThumb : Thumb
    {
        public SelectorFrameThumb()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            // Alpha must stay at least 1: in a transparent window, fully transparent pixels get no
            // mouse input, so dragging would stop.
            border.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(1, 0, 0, 0)));
            Template = new ControlTemplate(typeof(Thumb)) { VisualTree = border };
        }
    }
}
