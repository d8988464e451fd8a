using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Controls.Texts;

namespace Sytazo.Mindly
{
    /// <summary>
    /// 表示mindly节点
    /// </summary>
    public interface IMindlyNode
    {
        /// <summary>
        /// 获取节点的子节点
        /// </summary>
        List<IMindlyNode> ChildrenNodes { get; set; }

        /// <summary>
        /// Null for a node without a parent.
        /// </summary>
        IMindlyNode ParentNode { get; set; }

        /// <summary>
        /// 获取节点的文本
        /// </summary>
        PaintTextEditor NodeEditor { get; }

        /// <summary>
        /// 节点的填充色
        /// </summary>
        Brush Fill { get; set; }

        /// <summary>
        /// 节点的半径
        /// </summary>
        double Radius { get; }

        /// <summary>
        /// 节点是否处于塌陷模式
        /// 如果节点处于塌陷模式，节点会显示圆角文本框
        /// </summary>
        bool AtCornerMode { get; }

        /// <summary>
        /// 节点文本。
        /// </summary>
        string Text { get; }

        /// <summary>
        /// 节点id。
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 节点媒体。
        /// </summary>
        List<MediaItem> Medias { get; }

        /// <summary>
        /// Sets the direction of the first child; when it is null the layout uses a default start
        /// vector.
        /// </summary>
        ChildrenRotation ChildrenRotation { get; set; }
        
        Point CenterPosition { get; set; }

        /// <summary>
        /// Sets the position with animation. The second point is the origin used for the animation.
        /// </summary>
        void SetCenterPositionWithAnimation(Point position, Point rotateOrigionPoint);

        /// <summary>
        /// When no value is passed, the node works out the visibility of its children flag on its
        /// own.
        /// </summary>
        void SetChildrenFlagVisibility(Visibility? visibility = null);

        void InsertMediaItem(Element element, string path);
    }
}
