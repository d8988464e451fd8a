/*
 * A Grid that returns no layout clip, so its children can draw beyond its layout slot.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Paint.Chart
{
    public class ChartGrid : Grid
    {
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            return null;
        }
    }
}
