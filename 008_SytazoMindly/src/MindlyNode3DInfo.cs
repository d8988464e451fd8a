/*
 * Holds a mind-map node together with a dashed link line drawn between two 2D points.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

namespace Sytazo.Mindly;

/// <summary>
/// 每个3D节点的数据
/// </summary>
internal class MindlyNode3DInfo
{
    public MindlyNode Node { get; }
    public Line LinkLine { get; }
    /// <summary>
    /// One brush shared by every link line.
    /// </summary>
    private static SolidColorBrush lineBrush = new SolidColorBrush(Color.FromRgb(199, 199, 199));
    public MindlyNode3DInfo(MindlyNode node, Point start, Point end)
    {
        Node = node;
        LinkLine = CreateLinkLine(start, end);
    }

    private Line CreateLinkLine(Point start, Point end)
    {
        var line = new Line();
        line.Stroke =lineBrush;
        // Dash and gap lengths are multiples of StrokeThickness, so with thickness 1 each is 2
        // units long.
        line.StrokeDashArray = new DoubleCollection() { 2, 2 };
        line.StrokeThickness = 1;
        line.X1 = start.X;
        line.Y1 = start.Y;
        line.X2 = end.X;
        line.Y2 = end.Y;
        return line;
    }
    
    
}
