/*
 * Lays out a horizontal bar chart: each data group becomes a Grid placed down the chart, holding
 * one bar per value and a value label just past each bar's end. CreateChartItems works out the bar
 * thickness and the gaps, then places each group below the earlier ones. It fills each group
 * through CreateDataRectangles and CreateDataTags, which must use the same vertical step so labels
 * stay centred on their bars. Every label is also collected in TagBlocks.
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
    internal class BarChart2DItem : RectChart2DItem
    {
        public BarChart2DItem()
        {
            Type = Charts.Bar;
        }

        protected override List<Grid> CreateChartItems(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
        {
            List<Grid> chartItem = new();
            int groupCount = datas.Count;
            var totalCount = datas.Sum(x => x.Values.Count);
            // One thickness is shared by every bar; it is derived from the bar count summed over
            // all groups and from the group count.
            double itemHeight = ChartService.GetChartItemWidth(totalCount, datas.Count, info.InterticeScale, info.ItemWidth);
            //Set Delta Of Every (G/C)I
            double itemInterstice = itemHeight * info.InterticeScale.Item1;
            double groupInterstice = itemHeight * info.InterticeScale.Item2;
            TagBlocks = new List<ChartTextBlock>();
            double precedingHeight = 0;
            for (int i = 0; i < groupCount; i++)
            {
                var data = datas[i];
                int itemCount = data.Values.Count;
                // A group of 3 bars at height 20 with a 5 gap is 20*3 + 5*2 = 70 tall; a group
                // with no values gets a height of zero.
                double groupHeight = Math.Max(0, itemHeight * itemCount + itemInterstice * (itemCount - 1));
                // Group i sits below i+1 group gaps plus the heights of all earlier groups: with a
                // 10 gap and a first group 70 tall, group 0 starts at 10 and group 1 at 20 + 70 =
                // 90.
                double yoffset = groupInterstice * (i + 1) + precedingHeight;
                precedingHeight += groupHeight;
                ChartGrid itemG = ChartService.CreateItemGrid(g =>
                {
                    g.Margin = new Thickness(0, yoffset, 0, 0);
                    g.Height = groupHeight;
                });
                //Add Rectangle
                CreateDataRectangles(data, itemHeight, info, itemInterstice, materials)
                    .ForEach(
                        x => itemG.Children.Add(x));
                //Add Tag
                List<ChartTextBlock> textBlocks = CreateDataTags(data, itemHeight, info);
                textBlocks.ForEach(x => itemG.Children.Add(x));
                TagBlocks.AddRange(textBlocks);
                chartItem.Add(itemG);
            }
            return chartItem;
        }
        /// <summary>
        /// Create Rectangels For a group
        /// </summary>
        private List<Rectangle> CreateDataRectangles(ChartData data, double itemHeight, ChartItemInfo info, double itemInterstice, List<Brush> materials)
        {
            List<Rectangle> rectangles = new();
            int itemCount = data.Values.Count;
            for (int i = 0; i < itemCount; i++)
            {
                double d = data.Values[i];
                // Bars step down by one thickness plus one gap, so bar 2 of thickness 20 with a 5
                // gap starts at 50 within its group.
                double yoffset = i * (itemHeight + itemInterstice);
                // Length scales the value by PerLength per Ratio units: a value of 50 with Ratio
                // 10 and PerLength 20 gives 100.
                double len = d / info.Ratio * info.PerLength;
                // The brush is picked by position within the group, so the nth bar of every group
                // gets the same brush.
                Brush fill = MaterialService.GetBrushFromMaterial(materials, i);
                Rectangle rectangle = ChartService.CreateItemRectangle(len, itemHeight, fill, new Thickness(info.ItemPosition2D.X, yoffset, 0, 0));
                rectangles.Add(rectangle);
            }
            return rectangles;
        }
        /// <summary>
        /// Add tag at out of ends 
        /// </summary>
        private List<ChartTextBlock> CreateDataTags(ChartData data, double itemHeight, ChartItemInfo info)
        {
            List<ChartTextBlock> textBlocks = new();
            int itemCount = data.Values.Count;
            for (int i = 0; i < itemCount; i++)
            {
                var tag = data.Values[i];
                // Because itemInterstice is itemHeight times the item scale, this is the vertical
                // centre of bar i: with height 20 and scale 0.25, bar 2 centres at 2 × 1.25 × 20 +
                // 10 = 60.
                var yoffset = i * (1 + info.InterticeScale.Item1) * itemHeight + itemHeight / 2;
                var len = tag / info.Ratio * info.PerLength;
                int xoffset = 5;
                ChartTextBlock rightText = new ChartTextBlock
                {
                    Text = tag.ToString(CultureInfo.InvariantCulture),
                    Origion = new Point(Math.Max(info.ItemPosition2D.X + len + xoffset, info.ItemPosition2D.X + xoffset), yoffset),
                    TextHorizonAlignment = HorizontalAlignment.Left
                };
                textBlocks.Add(rightText);
            }
            return textBlocks;
        }

    }
}
