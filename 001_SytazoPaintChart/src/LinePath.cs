/*
 * A lightweight element that draws a polyline through its key points, with a marker shape at each
 * point. The line geometry, marker geometry and pen are cached in fields. Each property setter
 * rebuilds the cached part it affects and then calls InvalidateVisual, so OnRender only draws what
 * is cached. Setting KeyPoints rebuilds both geometries; setting Stroke or StrokeThickness
 * rebuilds only the pen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sytazo.Paint.Chart;

internal class LinePath : FrameworkElement
{
  #region LineType

  private Brush _stroke;
  private double _strokeThickness = 4;

  /// <summary>
  /// The points the line passes through; an empty list makes the geometry builders throw on First.
  /// </summary>
  private List<Point> _temp;
  private LineTagType _type = LineTagType.Ellipse;
  private Pen? _tempPen;

  #endregion

  #region Properties

  public Brush Stroke
  {
    get => _stroke;
    set
    {
      _stroke = value;
      RefreshVisual();
    }
  }

  public double StrokeThickness
  {
    get => _strokeThickness;
    set
    {
      _strokeThickness = value;
      RefreshVisual();
    }
  }

  public List<Point> KeyPoints
  {
    get => _temp;
    set
    {
      _temp = value;
      RefreshGeometry();
      this.InvalidateVisual();
    }
  }

  public LineTagType TagType
  {
    get => _type;
    set
    {
      _type = value;
      // Only the markers change here, so the line geometry is kept.
      _tempGeometry = GetTagGeometry(value);
      this.InvalidateVisual();
    }
  }
  private Geometry? _tempGeometry;
  private Geometry? _tempLineGeometry;

  #endregion

  #region Constructors

  public LinePath(List<Point> points, Brush stroke)
  {
    // KeyPoints is set first because the Stroke setter only builds the pen, while the geometries
    // need points.
    KeyPoints = points;
    Stroke = stroke;
    RefreshGeometry();
    RefreshVisual();
  }

  #endregion

  #region Methods

  private void RefreshVisual()
  {
    // Round caps soften the two open ends of the polyline.
    _tempPen = new Pen(Stroke, StrokeThickness) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
    this.InvalidateVisual();
  }

  private void RefreshGeometry()
  {
    _tempLineGeometry = GetLineGeometry();
    _tempGeometry = GetTagGeometry(TagType);
  }

  private Geometry? GetLineGeometry()
  {
    var combineGeometry = new StreamGeometry();
    using (var context = combineGeometry.Open())
    {
      // The figure is neither filled nor closed, so only the stroke of the line is drawn.
      context.BeginFigure(KeyPoints.First(), false, false);
      // The segments are stroked with smooth joins, which round the corners between segments.
      context.PolyLineTo(KeyPoints, true, true);
    }

    return combineGeometry;
  }

  private Geometry GetTagGeometry(LineTagType tagType)
  {
    var totalTagGeometry = Geometry.Empty;
    const int radius = 6;
    // Marker types other than Ellipse and Rectangle leave the geometry empty, so no markers are
    // drawn.
    foreach (var point in KeyPoints)
      if (tagType == LineTagType.Ellipse)
      {
        var tempEllipse = new EllipseGeometry(point, radius, radius);
        totalTagGeometry = Geometry.Combine(totalTagGeometry, tempEllipse, GeometryCombineMode.Union, null);
      }
      else if (tagType == LineTagType.Rectangle)
      {
        // The 12 × 12 square has its top-left corner at the point, while the ellipse is centred on
        // it.
        var tempRect = new RectangleGeometry(new Rect(point, new Size(radius * 2, radius * 2)));
        totalTagGeometry = Geometry.Combine(totalTagGeometry, tempRect, GeometryCombineMode.Union, null);
      }

    return totalTagGeometry;
  }

  protected override void OnRender(DrawingContext drawingContext)
  {
    // The line is drawn with the pen and no fill.
    drawingContext.DrawGeometry(null, _tempPen, _tempLineGeometry);
    // Markers are filled with the stroke brush and have no outline; drawing them second puts them
    // on top of the line.
    drawingContext.DrawGeometry(Stroke, null, _tempGeometry);
  }

  #endregion
}
