using System;
using System.Windows;

namespace Sytazo
{
    /// <summary>
    /// 检查参数，不合要求时抛出 <see cref="ArgumentException"/>
    /// </summary>
    public static class ArgumentVerifier
    {
        /// <summary>
        /// <paramref name="bounds"/> 不能是 <see cref="Rect.Empty"/>，各值不能是 NaN 或无穷
        /// </summary>
        public static void BoundsIsNotEmptyNaNOrInfinity(Rect bounds, string paramName)
        {
            if (bounds.IsEmpty || !IsFinite(bounds.X, bounds.Y, bounds.Width, bounds.Height))
            {
                throw new ArgumentException($"范围 {bounds} 不能为空、NaN 或无穷。", paramName);
            }
        }

        /// <summary>
        /// <paramref name="size"/> 不能是 <see cref="Size.Empty"/>，宽高不能是 NaN 或无穷
        /// </summary>
        public static void SizeIsNotEmptyNaNOrInfinity(Size size, string paramName)
        {
            if (size.IsEmpty || !IsFinite(size.Width, size.Height))
            {
                throw new ArgumentException($"大小 {size} 不能为空、NaN 或无穷。", paramName);
            }
        }

        private static bool IsFinite(params double[] values) => Array.TrueForAll(values, double.IsFinite);
    }
}
