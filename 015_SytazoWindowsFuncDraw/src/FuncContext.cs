/*
 * Holds shared drawing constants and brushes for the function drawing controls. FuncNormalBrush
 * and CrossCakeActiveBrush look up application resources on every read, so they need
 * Application.Current and those resource keys. FindResource throws
 * ResourceReferenceKeyNotFoundException when a key is missing. CrossCakeNormalBrush is fetched
 * through BrushCreator.GetOrCreate on each read.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Windows.Media;

namespace Sytazo.Windows.FuncDraw
{
    public static class FuncContext
    {
        public const double LineWeight = 4.0;

        /// <summary>
        /// The highlighted line is two pixels thicker than LineWeight.
        /// </summary>
        public const double ActiveLineWeight = 4.0 + 2.0;

        /// <summary>
        ///     测试鼠标点击函数时，点与函数的距离阈值;
        /// </summary>
        public const double HitTestThreshold = 10;

        /// <summary>
        ///     函数坐标系上一个单位下的像素点数量
        /// </summary>
        public const double Interval = 1;

        /// <summary>
        ///     函数坐标系上一个单位下的像素点数量下限值
        /// </summary>
        public const double MinInterval = 0.01;

        /// <summary>
        /// 当画布向上移动时，为了填补画布的位置而插入的偏移量
        /// </summary>
        public const double ExtendYOffsetStep = 1500;

        /// <summary>
        /// Y最大偏移量
        /// </summary>
        public const double MaxYOffset = 1e6;

        /// <summary>
        /// AttachCanvas uses this as the tolerance when deciding whether the graduation step width
        /// has changed since the last rescale.
        /// </summary>
        public const double Epsilon = 1e-9d;

        /// <summary>
        /// Y值的最大有效值
        /// </summary>
        public const double MaxValidY = 3000;

        /// <summary>
        /// Y值的最小无效值
        /// </summary>
        public const double MinValidY = -1000;

        /// <summary>
        ///     函数坐标系上最大的交点数量（如果同时操作对象太多可能会导致计算量过大）
        /// </summary>
        public const int MaxCrossNum = 400;

        /// <summary>
        /// 一次函数的点的最大数量（可以作为缩放坐标系及算法优化时的参考依据）
        /// </summary>
        public const int MaxFuncPointNum = 40000;

        /// <summary>
        /// 小数点保留的位数，用于优化计算除尽的小数点末尾多余的"0"
        /// </summary>
        public const int DecimalDigit = 2;

        public static Brush FuncNormalBrush
        {
            // Not cached: each access performs a resource lookup, so a changed resource is picked
            // up on the next render.
            get { return (Brush)Application.Current.FindResource("brush-background-black-secondary"); }
        }

        public static readonly Brush FuncHotBrush = Brushes.CornflowerBlue;

        public static readonly Brush AnchorNomalBrush = Brushes.Teal;
        public static readonly Brush AnchorHotBrush = Brushes.YellowGreen;

        public static Brush CrossCakeNormalBrush
        {
            get { return BrushCreator.GetOrCreate("#36415a"); }
        }

        public static Brush CrossCakeActiveBrush
        {
            get { return (Brush)Application.Current.FindResource("brush-brand-normal"); }
        }

        public static readonly Brush HelpingLineBrush = Brushes.DarkSeaGreen;

        public static readonly Color AnimationColor = Colors.Tomato;
    }
}
