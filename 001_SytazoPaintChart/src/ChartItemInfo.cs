/*
 * Mutable set of layout parameters passed to chart item builders when they are created and again
 * on resize; the setters store values as given and derive nothing. The pie builder reads just
 * Radius from it, taking Item1 as the outer radius (which also places the first slice edge and the
 * center) and Item2 as the inner radius, where 0 gives solid slices instead of a ring.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 用于传参, 要对应具体的值.
/// </summary>
public class ChartItemInfo
{
    private double _perLength;
    
    /// <summary>
    /// 每一份数据图形的宽度
    /// </summary>
    public double PerLength
    {
        get => _perLength;
        set => _perLength = value;
    }

    private double _ratio;

    /// <summary>
    /// 数据图形项的宽度与间隔的比例系数, 总和为1.0
    /// </summary>
    public double Ratio {
        get => _ratio;
        set => _ratio = value;
    }

    private Point3D _itemPosition;

    public Point3D ItemPosition
    {
        get => _itemPosition;
        set => _itemPosition = value;
    }
    
    private Point _itemPosition2D;

    public Point ItemPosition2D
    {
        get => _itemPosition2D;
        set => _itemPosition2D = value;
    }

    private double _itemWidth;
    /// <summary>
    /// 被分割出的一份数据图元的长度
    /// 折线图，曲线图
    /// 无此值
    /// </summary>
    public double ItemWidth
    {
        get => _itemWidth;
        set => _itemWidth = value;
    }

    /// <summary>
    /// In the pie code Item1 is the outer radius and Item2 the inner; percentage labels sit at
    /// three quarters of their sum from the center.
    /// </summary>
    private (double, double) _radius;
    /// <summary>
    /// 半径，仅绘制扇形图有效
    /// </summary>
    public (double, double) Radius
    {
        get => _radius;
        set => _radius = value;
    }
    private (double, double) _interticeScale;

    public (double, double) InterticeScale
    {
        get => _interticeScale;
        set => _interticeScale = value;
    }

    private double _lineLength;
    /// <summary>
    /// 连接线的长度
    /// 
    /// 在XY轴指示线的长度应为ItemWidth，其余时候都为Double.MaxValue
    /// 由直接绘制改为使用渲染画刷绘制
    /// </summary>
    public double LineLength
    {
        get => _lineLength;
        set => _lineLength = value;
    }
}
