using System.Windows;
using System.Windows.Controls;

namespace Sytazo.Paint.Table
{
    /// <summary>
    /// 元素内容的布局面板：子元素叠放，各按自己的对齐和边距摆放
    /// </summary>
    public class LazyLayoutPanel : Grid
    {
        /// <summary>
        /// 元素不能小于最小大小而从 <paramref name="size"/> 放大到 <paramref name="newSize"/> 时，
        /// 为保持中心不动，位置要移动的量
        /// </summary>
        public Vector GetLocationOffsetIfElementCannotBeTooSmall(Size size, Size newSize) =>
            new Vector((size.Width - newSize.Width) / 2, (size.Height - newSize.Height) / 2);
    }
}
