/*
 * Lays out a grouped column chart: each data group becomes a Grid placed left to right, holding
 * one column per value that rises from the baseline at ItemPosition2D.Y, with a label above each
 * column. Column width and both gaps derive from one shared width, and every label is also
 * gathered into TagBlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Globalization;

namespace Sytazo.Paint.Chart
{
    class HistogramChart2DItem : RectChart2DItem
    {
        public HistogramChart2DItem()
        {
            Type = Charts.Histogram;
        }

        protected override List<Grid> CreateChartItems(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
        {
            List<Grid> chartItem = new();
            TagBlocks = new();
            int groupCount = datas.Count;
            var totalCount = datas.Sum(x => x.Values.Count);
            double itemWidth = ChartService.GetChartItemWidth(totalCount, datas.Count, info.InterticeScale, info.ItemWidth);
            double groupInterstice = itemWidth * info.InterticeScale.Item2;
            double itemInterstice = itemWidth * info.InterticeScale.Item1;
            double precedingWidth = 0;
            for (int i = 0; i < groupCount; i++)
            {
                ChartData data = datas[i];
                int itemCount = data.Values.Count;
                double groupWidth = Math.Max(0, itemCount * itemWidth + (itemCount - 1) * itemInterstice);
                // Group i starts after i+1 group gaps plus the widths of all earlier groups, the
                // same layout as the bar chart but along x.
                double xoffset = precedingWidth + groupInterstice * (i + 1);
                precedingWidth += groupWidth;
                ChartGrid itemG = ChartService.CreateItemGrid(g =>
                {
                    g.Margin = new Thickness(xoffset, 0, 0, 0);
                    g.Width = groupWidth;
                });
                List<ChartTextBlock> tagBlock = new();
                for (int j = 0; j < itemCount; j++)
                {
                    double xOffset = (itemWidth + itemInterstice) * j;
                    double tag = data.Values[j];
                    // Height is scaled the same way as bar length, value / Ratio × PerLength.
                    double height = tag / info.Ratio * info.PerLength;
                    Brush fill = MaterialService.GetBrushFromMaterial(materials, j);
                    // The column's top is placed at the baseline minus its height, so its bottom
                    // rests on the baseline.
                    Rectangle rectangle = CreateChartItemRect(height, itemWidth, xOffset, info.ItemPosition2D.Y, fill);
                    itemG.Children.Add(rectangle);
                    // The label gets the column's top-left corner and the baseline;
                    // CreateRectangleText centres it horizontally over the column.
                    ChartTextBlock textBlock = CreateRectangleText(new(xOffset, info.ItemPosition2D.Y - height), info.ItemPosition2D.Y, itemWidth, tag.ToString(CultureInfo.InvariantCulture));
                    tagBlock.Add(textBlock);
                }
                tagBlock.ForEach(x => itemG.Children.Add(x));
                TagBlocks.AddRange(tagBlock);
                chartItem.Add(itemG);
            }
            return chartItem;
        }

        private Rectangle CreateChartItemRect(double height, double width, double x, double y, Brush fill)
        {
            return ChartService.CreateItemRectangle(width, height, fill, new Thickness(x, y - height, 0, 0));
        }
        private ChartTextBlock CreateRectangleText(Point leftTop, double baseLine, double width, string data)
        {
            int yoffset = 6;
            // With baseline 300, a height of 100 puts the label point at min(194, 294) = 194; a
            // height of -50 gives min(344, 294) = 294, still above the baseline.
            var tagBlock = new ChartTextBlock
            {
                Text = data,
                //use max and min to ensure the text is at out of rectangle
                Origion = new Point(leftTop.X + width / 2, Math.Min(leftTop.Y - yoffset, baseLine - yoffset)),
                TextVerticalAlignment = VerticalAlignment.Bottom
            };
            return tagBlock;
        }
    }
}
