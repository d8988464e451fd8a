/*
 * Supplies layout helpers for drawing charts. GetRatio picks a rounded interval for axis tags from
 * the largest value, using GetNumOfMax to split that value into a mantissa and a power of ten. The
 * factory methods build top-left-aligned grids, rectangles and tag details, and GetChartItemWidth
 * divides a width among items and their gaps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 绘图表的服务
    /// </summary>
    public static class ChartService
    {
        /// <summary>
        /// 获取缩放的比例
        /// </summary>
        /// <param name="maxDataNum"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double GetRatio(double maxDataNum, int count)
        {
            // A count of tags marks count - 1 intervals. A maxDataNum of 0 or less makes
            // GetNumOfMax throw.
            var tagCount = count - 1;
            var total = GetNumOfMax(maxDataNum);
            // A mantissa with a fraction is rounded up to the next tenth; a whole mantissa divides
            // the maximum exactly.
            if (total.Item1 - (int)total.Item1 > 0)
            {
                if (maxDataNum >= 1 && maxDataNum < 100)
                {
                    // From 1 up to 100 the whole-number maximum is spread over the intervals and 1 is
                    // added, so the top tag lands just above the maximum. For example, 47 over 5
                    // tags gives 47 / 4 + 1 = 12.
                    return (int)maxDataNum / tagCount + 1;
                }
                // offsetNum is the mantissa's first decimal digit. For 3450 with 6 tags, the
                // mantissa is 3.45 at power 3 and offsetNum is 4, so (3 × 1000 + 5 × 100) / 5
                // gives 700 and the tags reach 3500. For 0.37 the same formula rounds up to 0.38.
                var offsetNum = (int)((total.Item1 - (int)total.Item1) * 10);
                return ((int)total.Item1 * Math.Pow(10, total.Item2) + (offsetNum + 1) * Math.Pow(10, total.Item2 - 1)) / tagCount;
            }
            // A whole mantissa divides evenly: 300 (3 at power 2) with 6 tags gives 60.
            return maxDataNum / tagCount;
        }

        /// <summary>
        /// 获取大于N最小的乘积数字
        /// </summary>
        /// <param name="maxDataNum"></param>
        private static Tuple<double, int> GetNumOfMax(double maxDataNum)
        {
            if (maxDataNum <= 0)
            {
                throw new ArgumentException("参数必须为正数");
            }
            // Values above 1 are divided by 10 until they are below 10, counting the power up.
            // Values of 1 or less are multiplied until they are above 1, counting down. So 3450
            // gives (3.45, 3), 0.37 gives (3.7, -1) and exactly 1 gives (10, -1).
            var num = maxDataNum;
            var count = 0;
            if (maxDataNum > 1)
            {
                while (num >= 10)
                {
                    num /= 10;
                    count++;
                }
            }
            else
            {
                while (num <= 1)
                {
                    num *= 10;
                    count--;
                }
            }
            return new Tuple<double, int>(num, count);
        }

        /// <summary>
        /// 创建网格
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static ChartGrid CreateItemGrid(Action<Grid> action)
        {
            var grid = new ChartGrid()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            // The caller fills the grid through action before it is returned.
            action.Invoke(grid);
            return grid;
        }

        /// <summary>
        /// 创建矩形
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="fill"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public static Rectangle CreateItemRectangle(double width, double height, Brush fill, Thickness margin)
        {
            // SnapsToDevicePixels keeps the rectangle's edges on whole device pixels.
            var rect = new Rectangle()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                SnapsToDevicePixels = true,
                Width = width,
                Height = height,
                Fill = fill,
                Margin = margin
            };
            return rect;
        }

        /// <summary>
        /// 创建标签详情
        /// </summary>
        /// <param name="position"></param>
        /// <param name="text"></param>
        /// <param name="foreground"></param>
        /// <returns></returns>
        public static TagDetail CreateTagDetail(System.Windows.Media.Media3D.Point3D position, string text, Brush foreground = null)
        {
            var tag = new TagDetail()
            {
                Position = position,
                Text = text,
            };
            // A null foreground keeps TagDetail's own default.
            if (foreground != null)
            {
                tag.Foreground = foreground;
            }
            return tag;
        }

        /// <summary>
        /// 获取柱状图元素的具体宽度
        /// </summary>
        /// <param name="itemCounts"></param>
        /// <param name="groupCount"></param>
        /// <param name="info"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public static double GetChartItemWidth(int itemCounts, int groupCount, (double, double) info, double width)
        {
            // Widths are counted in item units: each item is 1, each gap between items in a group
            // is spaceWidth, and groupCount + 1 group gaps of groupSpaceWidth sit around and
            // between groups. For 6 items in 2 groups with (0.2, 1) over 600, the total is 6 + 4 ×
            // 0.2 + 3 × 1 = 9.8 units, so each item is about 61.2 wide.
            var (spaceWidth, groupSpaceWidth) = info;
            var groupCountSpace = groupSpaceWidth * (groupCount + 1);
            var countSpace = (itemCounts - groupCount) * spaceWidth;

            return width / (itemCounts + groupCountSpace + countSpace);
        }
    }
}
