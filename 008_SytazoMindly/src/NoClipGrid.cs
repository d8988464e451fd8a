/*
 * A Grid that never clips its children to its layout slot, so content placed outside its bounds
 * stays visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    internal class NoClipGrid : Grid
    {
        /// <summary>
        /// 取消布局剪切
        /// </summary>
        /// <param name="layoutSlotSize"></param>
        /// <returns></returns>
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            return null;
        }
    }
}
