/*
 * Draws a curve whose anchor moves only along the sampled points of the curve itself. While the
 * anchor sits at a point, guide lines are drawn from it to both axes and along the axes from the
 * origin. They are first drawn at construction and again on each position change. Saving keeps
 * only the type and the function string.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Sytazo.Windows.FuncDraw;

public class FanBiLiFunc : AnchorFunc
{
    [Obsolete("请使用FanBiLiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas)重载",true)]
    public FanBiLiFunc(Func<double, double> func, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas) : base(func, mesh, anchor, attachCanvas)
    {
        InitFunc(anchor);
    }

    public FanBiLiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas) : base(funcString, mesh, anchor, attachCanvas)
    {
        InitFunc(anchor);
    }

    private void InitFunc(Anchor anchor)
    {
        FunctionType = FunctionType.FanBiLi;
        // Places the anchor 100 points past the middle sample, or at the last sample if the list is shorter.
        Anchor.Position = AllPoints[Math.Min(AllPoints.Count / 2 + 100, AllPoints.Count - 1)];
        // Removing the handler before adding it keeps a single subscription, so the override does
        // not run twice per drag step.
        Anchor.DragDelta -= AnchorOnDragDelta;
        Anchor.DragDelta += AnchorOnDragDelta;
        anchor.OnPositionChanged += AnchorOnOnPositionChanged;
        AttachingContainer.AttachShapes(BuildHelpLine(anchor.Position));
    }

    private void AnchorOnOnPositionChanged(Point point, Point point1)
    {
            // Called on every anchor move, including the snaps made in the drag handler.
            AttachingContainer.AttachShapes(BuildHelpLine(point1));
    }

    protected override void AnchorOnDragDelta(object sender, DragDeltaEventArgs e)
    {
        Point newPosition = new Point(Anchor.Position.X + e.HorizontalChange, Anchor.Position.Y + e.VerticalChange);
        // Snaps the proposed position to the first sampled curve point within 10 pixels. If no
        // sample is that close, the anchor stays where it was, which keeps it on the curve.
        var fitPoints = AllPoints.Where(x => (x - newPosition).Length < 10);
        var points = fitPoints as Point[] ?? fitPoints.ToArray();
        if (points.Any())
        {
            Anchor.Position = points.First();
        }
    }

    private Geometry BuildHelpLine(Point position)
    {
        // Builds a rectangle with the origin at the board center and the anchor at the opposite
        // corner. Two segments drop from the point to each axis, and two run along the axes from
        // the origin to the point's projections.
        GeometryGroup geometry = new GeometryGroup();
        geometry.Children.Add(new LineGeometry(position, new Point(position.X, BoardSize.Height/2)));
        geometry.Children.Add(new LineGeometry(position, new Point(BoardSize.Width/2, position.Y)));
        geometry.Children.Add(new LineGeometry(new Point(BoardSize.Width/2, BoardSize.Height/2), new Point(BoardSize.Width/2, position.Y)));
        geometry.Children.Add(new LineGeometry(new Point(BoardSize.Width/2, BoardSize.Height/2), new Point(position.X, BoardSize.Height/2)));
        return geometry;
    } 
    public override FuncSaveInfo GetSaveInfo()
    {
        // Unlike the quadratic, no factors are stored here, only the function string.
        var info = new FanBiLiSaveInfo
        {
            FunctionType = FunctionType,
            FunctionString = FuncString,
        };
        return info;
    }
}
