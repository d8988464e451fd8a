/*
 * Builds a 3D pie chart in the constructor. Each data item's share of the grand total becomes a
 * slice angle, and the slices are laid one after another around the Y axis starting from the +Z
 * direction. Each slice also adds a percent label to DataTags. The slice wrappers are kept in
 * _pieModels so that SetMaterials and SwitchPieType can later change them by index without
 * rebuilding the chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 3D饼图
/// </summary>
public class PieChart3D : IChartModel
{
    public ModelVisual3D Model { get; set; }

    public double InnerRadius { get; set; }

    private List<TagDetail> _dataTags = new List<TagDetail>();

    public List<TagDetail> DataTags
    {
        get => _dataTags;
        set => _dataTags = value;
    }

    private const double DefaultRadius = 12;
    private double _radius = DefaultRadius;

    /// <summary>
    /// 半径
    /// </summary>
    public double Radius
    {
        get { return _radius; }
        set { _radius = value; }
    }

    private List<ModelVisual3D> _pieModels;

    public PieChart3D(List<ChartData> datas, List<Brush> materials)
    {
        CreateModel(datas, materials);
    }

    private void CreateModel(List<ChartData> datas, List<Brush> materials)
    {
        _pieModels = new List<ModelVisual3D>();
        Model = new ModelVisual3D();
        // InnerRadius is read while the constructor runs, before any caller can set it, so the
        // slices start solid and a hole is only applied later through SwitchPieType.
        var innerRadius = InnerRadius;
        double startAngle = 0.0;
        var sum = datas.Sum(x => x.Values.Sum());
        for (int i = 0; i < datas.Count; i++)
        {
            double angle;
            // The last slice takes whatever remains of 360 degrees, so rounding of the other
            // shares cannot leave a gap or an overlap. With three equal values the first two get
            // 0.333 × 360 = 119.88 each and the last gets 120.24.
            if (i == datas.Count - 1)
            {
                angle = 360 - startAngle;
            }
            else
            {
                angle = Math.Round((datas[i].Values.Sum()) / sum, 3) * 360;
            }

            var material = materials.GetBrushFromMaterial(i).ToMaterial();
            var pieModel = GetPieModel(startAngle, angle, Radius, innerRadius, material);
            startAngle += angle;
            // Reads back the centre point that GetPieModel stored on the wrapper, and uses it to
            // aim the label.
            var circlePoint = (Point3D)pieModel.GetValue(ChartExtension.PositionProperty);
            // The label percent is rounded on its own and not taken from the angle, so one of
            // three equal values shows 33.3% even though its angle uses 0.333.
            var percent = Math.Round((datas[i].Values.Sum()) / sum * 100, 1);
            var text = $"{percent}%";
            AddTag(circlePoint, text);
            Model.Children.Add(pieModel);
            _pieModels.Add(pieModel);
        }
    }

    private void AddTag(Point3D position, string title)
    {
        // Labels sit at three quarters of the radius along the slice's centre direction, raised
        // 1.5 in Y to the height of the top face. With the default radius of 12 that puts them 9
        // units out.
        var z = Radius * 7.5 / 10;
        var normalVector = position - new Point3D();
        normalVector.Normalize();
        var point = normalVector * z + new Point3D(0, 1.5, 0);
        DataTags.Add(new TagDetail
        {
            Foreground = Brushes.White,
            FontSize = 24,
            Position = point,
            Text = title
        });
    }

    private ModelVisual3D GetPieModel(double startAngle, double angle, double radius, double innerRadius,
        Material meterial)
    {
        var genrator = new PieItemGenerator();
        var model = genrator.CreatePieItem(startAngle, angle, radius, innerRadius, meterial);
        var position = GetPosition(startAngle, angle, radius, innerRadius);
        model.SetPositionProperty(position);
        return model;
    }

    private Point3D GetPosition(double startAngle, double angle, double radius, double innerRadius)
    {
        var startVector = Pie3DInfo.PieStartVector3D.GetRotatedVector3D(Pie3DInfo.PieOriginVector3D,
            startAngle + angle / 2);
        // This is the middle of the ring between the inner and outer radius, taken at the slice's
        // middle angle. A solid slice of radius 12 gives a distance of 6.
        var length = innerRadius + (radius - innerRadius) / 2;
        var point0 = new Point3D(0, 0, 0);
        return point0 + (length) * startVector;
    }

    public void SetMaterials(List<Brush> materials)
    {
        for (int i = 0; i < _pieModels.Count; i++)
        {
            // Each wrapper from PieItemGenerator holds one PieVisual3D. The list index matches the
            // data index, so materials[i] colours slice i in the same way as CreateModel.
            var pieModel = _pieModels[i].Children.OfType<PieVisual3D>().FirstOrDefault();
            if (pieModel != null)
            {
                pieModel.BackMaterial = materials.GetBrushFromMaterial(i).ToMaterial();
            }
        }
    }

    public void SwitchPieType(Charts type)
    {
        // Applies the current InnerRadius to every slice, which turns solid slices into ring
        // segments when the value is above 0.
        var diameter = InnerRadius * 2;
        foreach (var pieModel in _pieModels)
        {
            var renderModel = pieModel.Children.OfType<PieVisual3D>().FirstOrDefault();
            if (renderModel != null)
            {
                renderModel.InnerDiameter = diameter;
            }
        }
    }
}
