using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Windows.Mathematics.Geometries
{
    public static partial class Geometry2D
    {
        /// <summary>
        /// 包含全部矩形的最小矩形；没有矩形时为 <see cref="Rect.Empty"/>
        /// </summary>
        public static Rect UnionRect(IEnumerable<Rect> rects)
        {
            var union = Rect.Empty;
            foreach (var rect in rects)
            {
                union.Union(rect);
            }

            return union;
        }
    }
}
