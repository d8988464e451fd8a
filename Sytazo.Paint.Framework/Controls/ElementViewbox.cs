/*
 * Invalidating the child before the viewbox makes the content's natural size measured again, and
 * then rescaled to fit the element.
 */
using System.Windows.Controls;

namespace Sytazo.Paint.Framework.Controls
{
    /// <summary>
    /// 把内容缩放到元素大小的 Viewbox
    /// </summary>
    public class ElementViewbox : Viewbox
    {
        /// <summary>
        /// 内容改变后重新测量内容的大小
        /// </summary>
        public void ReevaluateSize()
        {
            Child?.InvalidateMeasure();
            InvalidateMeasure();
        }
    }
}
