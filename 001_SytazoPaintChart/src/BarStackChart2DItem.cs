/*
 * Lays out a stacked horizontal bar chart: each data group becomes one Grid holding a single row
 * of segments placed end to end from the baseline, and each value's label is centred on its
 * segment. The rectangle builder and the label builder walk the values with the same running
 * offset, so their positions stay matched. Every label also goes into TagBlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Globalization;

namespace Sytazo.Paint.Chart
{
    internal class BarStackChart2DItem : RectChart2DItem
    {

        public BarStackChart2DItem()
        {
            Type = Charts.StackBar;
        }

        protected override List<Grid> CreateChartItems(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
        {
            List<Grid> chartItem = new();
            int itemCount = datas.Count;
            // Each group is a single bar, so the group count is passed as the item count too.
            var itemHeight = ChartService.GetChartItemWidth(datas.Count, datas.Count, info.InterticeScale, info.ItemWidth);
            //Set Delta Base On Every (G/C)I
            double groupInterstice = itemHeight * info.InterticeScale.Item2;
            TagBlocks = new List<ChartTextBlock>();
            for (int i = 0; i < itemCount; i++)
            {
                ChartData data = datas[i];
                // Row i starts after i+1 group gaps and i bar thicknesses; thickness 20 with a 10
                // gap puts row 1 at 20 + 20 = 40.
                double yoffset = itemHeight * i + groupInterstice * (i + 1);
                ChartGrid itemG = ChartService.CreateItemGrid(g =>
                {
                    g.Margin = new Thickness(0, yoffset, 0, 0);
                    g.Height = itemHeight;
                });

                CreateDataRectangle(data, info, itemHeight, materials).ForEach(x => itemG.Children.Add(x));
                List<ChartTextBlock> textBlocks = CreateDataTags(data, info, itemHeight);
                textBlocks.ForEach(x => itemG.Children.Add(x));
                TagBlocks.AddRange(textBlocks);
                chartItem.Add(itemG);
            }
            return chartItem;
        }
        /// <summary>
        /// Create Datas For Every Group
        /// </summary>
        private List<Rectangle> CreateDataRectangle(ChartData data, ChartItemInfo info, double height, List<Brush> materials)
        {
            List<Rectangle> rectangles = new();
            // Each segment starts where the previous one ended; values 30 and 50 with
            // PerLength/Ratio of 2 from X 0 give segments spanning 0–60 and 60–160.
            var xoffset = info.ItemPosition2D.X;
            for (int i = 0; i < data.Values.Count; i++)
            {
                var d = data.Values[i];
                var len = d / info.Ratio * info.PerLength;
                Brush fill = MaterialService.GetBrushFromMaterial(materials, i);
                Rectangle rectangle = ChartService.CreateItemRectangle(len, height, fill, new Thickness(xoffset, 0, 0, 0));
                rectangles.Add(rectangle);
                xoffset += len;
            }
            return rectangles;
        }
        /// <summary>
        /// Add Tags In The Middle
        /// </summary>
        private List<ChartTextBlock> CreateDataTags(ChartData data, ChartItemInfo info, double height)
        {
            List<ChartTextBlock> textBlocks = new();
            var xoffset = info.ItemPosition2D.X;
            foreach (var d in data.Values)
            {
                var len = d / info.Ratio * info.PerLength;
                // The label is centred horizontally on its segment and vertically on the row, e.g.
                // at x 30 for a segment from 0 to 60.
                ChartTextBlock textBlock = new ChartTextBlock
                {
                    Text = d.ToString(CultureInfo.InvariantCulture),
                    Origion = new Point(xoffset + len / 2, height / 2)
                };
                textBlocks.Add(textBlock);
                xoffset += len;
            }
            return textBlocks;
        }
    }
}
