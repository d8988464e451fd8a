/*
 * Gives a fixed-size Thumb whose Position is its centre point. Each change is converted into
 * Canvas.Left/Top by subtracting half the width and height, so the element stays centred on the
 * point inside a Canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Sytazo.Windows.FuncDraw
{
    public class AttachThumbBase : Thumb
    {
        private Point _position;

        public AttachThumbBase(double width, double height)
        {
            Cursor = Cursors.Hand;
            Width = width;
            Height = height;
            // The initial position (0,0) places the thumb at Left = −width/2, Top = −height/2.
            UpdatePosition();
        }

        public event Action<Point, Point> OnPositionChanged;

        /// <summary>
        /// 锚点的中心的坐标
        /// </summary>
        public Point Position
        {
            get => _position;
            set
            {
                if (_position.Equals(value))
                {
                    return;
                }

                // The event fires before the field is updated. Handlers get old and new values as
                // arguments, but reading Position inside a handler still returns the old one.
                OnPositionChanged?.Invoke(_position, value);
                _position = value;
                UpdatePosition();
            }
        }

        private void UpdatePosition()
        {
            SetValue(Canvas.LeftProperty, _position.X - Width / 2);
            SetValue(Canvas.TopProperty, _position.Y - Height / 2);
        }
    }
}
