/*
 * Lays out a stacked column chart: each data group becomes one Grid a single column wide, holding
 * segments piled upward from the baseline at ItemPosition2D.Y, each labelled at its centre.
 * CreateStackRetangles and CreateStackDataTag walk the values with the same falling offset, so
 * labels line up with their segments. All labels also go into TagBlocks.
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
    class HistogramStackChart2DItem : RectChart2DItem
    {

        public HistogramStackChart2DItem()
        {
            Type = Charts.StackHistogram;
        }

        protected override List<Grid> CreateChartItems(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
        {
            List<Grid> chartItem = new();
            int itemCount = datas.Count;
            // There is one column per group, so the group count doubles as the item count.
            var itemWidth = ChartService.GetChartItemWidth(datas.Count, datas.Count, info.InterticeScale, info.ItemWidth);
            double groupInterstice = itemWidth * info.InterticeScale.Item2;
            TagBlocks = new List<ChartTextBlock>();
            for (int i = 0; i < itemCount; i++)
            {
                ChartData data = datas[i];
                double xoffset = groupInterstice * (i + 1) + itemWidth * i;
                ChartGrid itemG = ChartService.CreateItemGrid(g =>
                {
                    g.Margin = new Thickness(xoffset, 0, 0, 0);
                    g.Width = itemWidth;
                });
                List<Rectangle> recs = CreateStackRetangles(data, info, materials, itemWidth);
                List<ChartTextBlock> tags = CreateStackDataTag(data, info, itemWidth);
                TagBlocks.AddRange(tags);
                // Rectangles are added before labels so the labels render above them in the Grid.
                recs.ForEach(r => itemG.Children.Add(r));//Rects
                tags.ForEach(t => itemG.Children.Add(t));//Data
                chartItem.Add(itemG);
            }
            return chartItem;
        }
        private List<Rectangle> CreateStackRetangles(ChartData data, ChartItemInfo info, List<Brush> materials, double width)
        {
            List<Rectangle> rectangles = new();
            // The offset starts at the baseline and moves up by each segment; with baseline 300
            // and lengths 40 and 60 the segments span 260–300 and 200–260.
            double yoffset = info.ItemPosition2D.Y;
            for (int i = 0; i < data.Values.Count; i++)
            {
                var d = data.Values[i];
                var len = d / info.Ratio * info.PerLength;
                Brush fill = MaterialService.GetBrushFromMaterial(materials, i);
                Rectangle rectangle = ChartService.CreateItemRectangle(width, len, fill, new Thickness(0, yoffset - len, 0, 0));
                rectangles.Add(rectangle);
                yoffset -= len;
            }
            return rectangles;
        }
        private List<ChartTextBlock> CreateStackDataTag(ChartData data, ChartItemInfo info, double width)
        {
            List<ChartTextBlock> textBlocks = new();
            double yoffset = info.ItemPosition2D.Y;
            foreach (var d in data.Values)
            {
                var len = d / info.Ratio * info.PerLength;
                ChartTextBlock textBlock = new ChartTextBlock
                {
                    Text = d.ToString(CultureInfo.InvariantCulture),
                    Origion = new Point(width / 2, yoffset - len / 2)
                };
                yoffset -= len;
                textBlocks.Add(textBlock);
            }
            return textBlocks;
        }
    }
}
