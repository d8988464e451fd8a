using System.Windows;

namespace Sytazo.Paint.Framework
{
    public partial class Element
    {
        public static readonly DependencyProperty RotationProperty = DependencyProperty.Register(
            nameof(Rotation), typeof(double), typeof(Element), new PropertyMetadata(0.0));

        /// <summary>
        /// 绕未变换的范围中心的旋转角度（度，顺时针为正）；画出旋转后的内容是元素自己的事
        /// </summary>
        public double Rotation
        {
            get => (double)GetValue(RotationProperty);
            set => SetValue(RotationProperty, value);
        }

        /// <summary>
        /// <see cref="Bounds"/> 是否含 <see cref="Transform"/>；为 false 时 <see cref="Bounds"/> 是未变换的位置和大小，
        /// 变换叠加在它上面
        /// </summary>
        protected virtual bool IncludesTransformInBounds => true;
    }
}
