using System.Windows;

namespace Sytazo.Mindly;

/// <summary>
///     节点的静态数据
/// </summary>
public static class StandardData
{
    /// <summary>
    ///     当角度大于这个阈值时,
    /// </summary>
    public const double CornerVisibleAngle = 150;

    /// <summary>
    ///     角落按钮的旋转角度每次移动一次的量
    /// </summary>
    public static double CornerPerAngle { get; set; } = 25;

    /// <summary>
    /// Starting direction for the corner button rotation.
    /// </summary>
    public static readonly Vector CornerStartVector = new(-4.5, 1);

    /// <summary>
    ///     支持的图像类型
    /// </summary>

    public static readonly string[] ImageType = new[]
    {
        ".png",
        ".bmp",
        ".jpg",
        ".jpeg",
        ".gif",
        ".svg"
    };

    /// <summary>
    ///     支持的音频类型
    /// </summary>
    public static readonly string[] AudioType = new[]
    {
        ".mp3",
        ".wav",
        ".wma",
        ".ogg",
        ".aac"
    };

    /// <summary>
    ///     支持的视频类型
    /// </summary>
    public static readonly string[] VideoType = new[]
    {
        ".mp4",
        ".rmvb",
        ".wmv",
        ".avi",
        ".rm",
        ".3gp",
        ".mkv",
        ".flv"
    };
}

public class OpenMediaRoutedEventArgs : RoutedEventArgs
{
    public OpenMediaRoutedEventArgs(RoutedEvent theEvent, object src) : base(theEvent, src)
    {
    }

    /// <summary>
    /// Element tied to the media being opened.
    /// </summary>
    public Paint.Framework.Element CurrentElement { get; set; }
}

/// <summary>
///     旋转的参数信息
/// </summary>
internal class RotateInfo
{
    /// <summary>
    ///     旋转的开始方向
    /// </summary>
    public Vector StartVector { get; set; }

    /// <summary>
    ///     旋转的中心点(相对于旋转面板)
    /// </summary>
    public Point RotateOrigionPoint { get; set; }
}

/// <summary>
///     中心节点的子节点公转
/// </summary>
public class ChildrenRotation
{
    /// <summary>
    ///     第一个子节点的旋转向量
    /// </summary>
    public Vector StartVector { get; set; }

    /// <summary>
    ///     子节点集合中开始旋转的索引
    /// </summary>
    public int StartIndex { get; set; }
}
