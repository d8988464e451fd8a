/*
 * Places an element through Canvas.Left/Top, sizes it through Width/Height and transforms it
 * through RenderTransform. Each setter of Location, Size, Transform and Bounds runs inside
 * ChangeBounds. ChangeBounds reads Bounds before and after the change and raises BoundsChanged
 * only when the two differ.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Windows.Controls;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 页面（<see cref="Slide"/>）上的元素。位置是它在页面上的左上角，变换以左上角为原点
    /// </summary>
    public partial class Element : ContentControl
    {
        /// <summary>
        /// 元素在页面上的位置、大小或变换改变后的范围
        /// </summary>
        public event EventHandler<ValueChangedRoutedEventArgs<Rect>>? BoundsChanged;

        /// <summary>
        /// 在页面上的位置
        /// </summary>
        public Point Location
        {
            get
            {
                var left = Canvas.GetLeft(this);
                var top = Canvas.GetTop(this);
                // Unset Canvas coordinates are NaN and read as 0, so an element that was never
                // placed reports (0,0).
                return new Point(double.IsNaN(left) ? 0 : left, double.IsNaN(top) ? 0 : top);
            }
            set => ChangeBounds(() =>
            {
                Canvas.SetLeft(this, value.X);
                Canvas.SetTop(this, value.Y);
            });
        }

        /// <summary>
        /// 大小；未设定时是布局后的大小
        /// </summary>
        public Size Size
        {
            // A NaN width or height means the element sizes to its content, so the laid-out size
            // is used instead. That size is 0 before the first layout.
            get => new Size(double.IsNaN(Width) ? ActualWidth : Width, double.IsNaN(Height) ? ActualHeight : Height);
            set => ChangeBounds(() =>
            {
                Width = value.Width;
                Height = value.Height;
            });
        }

        /// <summary>
        /// 变换
        /// </summary>
        public Matrix Transform
        {
            get => RenderTransform.Value;
            set => ChangeBounds(() => RenderTransform = new MatrixTransform(value));
        }

        /// <summary>
        /// 变换后在页面上所占的范围；设定时设定未变换的位置和大小
        /// </summary>
        public Rect Bounds
        {
            get
            {
                // Example: size 100×50 at (10,20) with a 90° rotation about the origin becomes
                // (-50,0,50,100), then (-40,20,50,100) after the offset. If
                // IncludesTransformInBounds is false, the result is (10,20,100,50).
                var bounds = new Rect(Size);
                if (IncludesTransformInBounds) bounds.Transform(Transform);
                bounds.Offset((Vector)Location);
                return bounds;
            }
            set => ChangeBounds(() =>
            {
                // Writes the untransformed position and size directly, so with a transform set,
                // reading Bounds afterwards generally differs from the value assigned.
                Canvas.SetLeft(this, value.X);
                Canvas.SetTop(this, value.Y);
                Width = value.Width;
                Height = value.Height;
            });
        }

        private void ChangeBounds(Action change)
        {
            var oldBounds = Bounds;
            change();
            var newBounds = Bounds;
            // Comparing whole rects suppresses the event when a setter writes the values that were
            // already there.
            if (oldBounds != newBounds)
            {
                BoundsChanged?.Invoke(this, new ValueChangedRoutedEventArgs<Rect>(oldBounds, newBounds));
            }
        }
    }
}
