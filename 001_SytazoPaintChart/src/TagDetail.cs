/*
 * Holds what is needed to draw one text label at a 3D point: text, position, alignment, padding
 * and font styling. It defaults to centred grey text of size 16, and PieChart3D overrides the
 * colour and size.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Sytazo.Windows.Media;

namespace Sytazo.Paint.Chart;

public class TagDetail
{
    public Point3D Position { get; set; }

    public Point3D? CoverPosition { get; set; }

    public string Text { get; set; }

    public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;

    public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;

    public Thickness Padding { get; set; } = new Thickness(0);

    public double FontSize { get; set; } = 16;

    public Brush Foreground { get; set; } = BrushCreator.GetOrCreate("#FF666666");
}
