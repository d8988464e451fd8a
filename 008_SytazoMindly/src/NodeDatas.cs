/*
 * Shared display constants for the mind-map views: a selection brush, a start direction, sizes for
 * normal, center and parent nodes (Node3D uses CenterNodeSize), a full turn in degrees and two
 * counts.
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Mindly;

/// <summary>
///     显示在脑图界面的节点数据
/// </summary>
internal static class NodeDatas
{
    public static Brush SelectedBrush { get; set; } =
        new SolidColorBrush(Color.FromRgb(101, 173, 87));

    /// <summary>
    ///     环绕进入初始化时向量的方向
    /// </summary>
    public static readonly Vector InitializeVector = new(0, -1);

    public static readonly Size NormalNodeSize = new(150, 150);

    public static readonly Size CenterNodeSize = new(200, 200);

    public static readonly Size ParentNodeSize = new(500, 500);

    public const double FullAngle = 360.0;

    public const int InitializeCount = 4;

    public const int CornerThreshold = 8;
}
