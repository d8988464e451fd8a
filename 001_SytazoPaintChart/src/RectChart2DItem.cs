/*
 * Base for the bar, stacked bar, column and stacked column layouts: subclasses set Type and build
 * one Grid per data group. This class keeps the data and the Grids, so later size or scale changes
 * move and resize the existing rectangles and labels instead of rebuilding them. CreateChartItem
 * must run first, since SetInterstice and UpdateChartWithChartItemInfo read Datas and Items. Bar
 * types run length along x and thickness along y; column types swap the axes. Updates pair each
 * Grid's nth rectangle with its nth label and with value n of the matching group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sytazo.Paint.Chart
{
    abstract class RectChart2DItem : IChart2DItem
    {
        /// <summary>
        /// The Data At Both Ends Of Each Charts
        /// </summary>
        protected List<ChartTextBlock> TagBlocks { get; set; }
        /// <summary>
        /// Holds one Grid per data group, in the same order as Datas; the update methods edit these
        /// in place.
        /// </summary>
        protected List<Grid> Items { get; set; }
        protected Charts Type { get; set; }
        private List<ChartData>? Datas;


        /// <summary>
        /// Used For Draw ChartData
        /// </summary>
        public List<FrameworkElement> CreateChartItem(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
        {
            // Stored so later updates can recompute lengths from the raw values.
            Datas = datas;
            List<FrameworkElement> chartItem = new();
            Items = CreateChartItems(datas, info, materials);
            chartItem.AddRange(Items);

            return chartItem;
        }

        protected abstract List<Grid> CreateChartItems(List<ChartData> datas, ChartItemInfo info, List<Brush> materials);
        /// <summary>
        /// get the overflow label for histogram and bar
        /// </summary>
        public List<ChartTextBlock> GetDataTags()
        {
            return TagBlocks;
        }

        /// <summary>
        /// called when the chart size is changed or the item item interstice update
        /// </summary>
        public void SetInterstice(double itemInterstice, double groupInterstice, Size chartSize)
        {
            // Group width is taken from the first group's value count, so every group is sized as
            // if it had that many values; First throws if Datas is empty.
            var itemCount = Datas.First().Values.Count;
            // A stacked group counts as one item; otherwise every value counts.
            var totalCount = ChartExtension.IsStack(Type) ? Datas.Count : Datas.Sum(x => x.Values.Count);
            var totalSize = ChartExtension.IsBar(Type) ? chartSize.Height : chartSize.Width;

            var itemWidth = ChartService.GetChartItemWidth(totalCount, Datas.Count, (itemInterstice, groupInterstice), totalSize);
            // Here the interstices are scales of the item width: 3 items 20 wide with scale 0.25
            // give 60 + 0.25 × 2 × 20 = 70.
            var groupWidth = ChartExtension.IsStack(Type) ? itemWidth : (itemCount * itemWidth + itemInterstice * (itemCount - 1) * itemWidth);
            UpdateChartWhenIntersticeChanged(Items, itemWidth, groupWidth, itemInterstice, groupInterstice);
        }

        private void UpdateChartWhenIntersticeChanged(List<Grid> grids, double itemWidth, double groupWidth, double itemInterstice, double groupInterstice)
        {
            for (int i = 0; i < grids.Count; i++)
            {
                List<Rectangle> rects = grids[i].Children.OfType<Rectangle>().ToList();
                List<ChartTextBlock> tags = grids[i].Children.OfType<ChartTextBlock>().ToList();
                // With group scale 0.5, width 20 and group width 70, group 1 starts at 2 × 10 + 70
                // = 90.
                var offset = (i + 1) * groupInterstice * itemWidth + groupWidth * i;
                if (ChartExtension.IsBar(Type))
                {
                    grids[i].Height = groupWidth;
                    grids[i].Margin = new Thickness(grids[i].Margin.Left, offset, 0, 0);
                    for (int j = 0; j < rects.Count; j++)
                    {
                        rects[j].Height = itemWidth;
                        // Stacked segments share one row; otherwise item j steps by one width plus
                        // its gap.
                        double yoffset = ChartExtension.IsStack(Type) ? 0 : itemWidth * (1 + itemInterstice) * j;
                        rects[j].Margin = new Thickness(rects[j].Margin.Left, yoffset, 0, 0);
                        // Only the label's cross-axis coordinate moves, to the new centre of its
                        // rectangle.
                        tags[j].SetOrigion(new Point(tags[j].Origion.X, yoffset + itemWidth / 2));
                    }
                }
                else
                {
                    grids[i].Width = groupWidth;
                    grids[i].Margin = new Thickness(offset, grids[i].Margin.Top, 0, 0);
                    for (int j = 0; j < rects.Count; j++)
                    {
                        rects[j].Width = itemWidth;
                        double xoffset = ChartExtension.IsStack(Type) ? 0 : itemWidth * (1 + itemInterstice) * j;
                        rects[j].Margin = new Thickness(xoffset, rects[j].Margin.Top, 0, 0);
                        tags[j].SetOrigion(new Point(xoffset + itemWidth / 2, tags[j].Origion.Y));
                    }
                }
            }
        }
        public void UpdateChartWithChartItemInfo(ChartItemInfo info)
        {
            // Bars measure length from the X baseline, columns from the Y baseline.
            if (ChartExtension.IsBar(Type))
                UpdateBarWhenPerLengthChanged(info.PerLength, info.ItemPosition2D.X, info.Ratio);
            else
                UpdateHistogramWhenPerLengthChanged(info.PerLength, info.ItemPosition2D.Y, info.Ratio);
        }

        private void UpdateBarWhenPerLengthChanged(double perLength, double baseLine, double ratio)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                List<Rectangle> rects = Items[i].Children.OfType<Rectangle>().ToList();
                List<ChartTextBlock> tags = Items[i].Children.OfType<ChartTextBlock>().ToList();
                double yoffset = 0;
                for (int j = 0; j < rects.Count; j++)
                {
                    var d = Datas[i].Values[j];
                    var len = d / ratio * perLength;
                    rects[j].Width = len;
                    double xoffset = baseLine;
                    if (ChartExtension.IsStack(Type))
                    {
                        // Stacked segments start where the previous one ended; the running total
                        // is kept in yoffset.
                        xoffset = baseLine + yoffset;
                        tags[j].SetOrigion(new Point(xoffset + len / 2, tags[j].Origion.Y));
                        yoffset += len;
                    }
                    else
                    {
                        int delta = 5;
                        // Same rule as at creation: 5 past the end, never left of baseline + 5.
                        tags[j].SetOrigion(new Point(Math.Max(baseLine + len + delta, baseLine + delta), tags[j].Origion.Y));
                    }
                    rects[j].Margin = new Thickness(xoffset, rects[j].Margin.Top, 0, 0);
                }
            }
        }
        private void UpdateHistogramWhenPerLengthChanged(double perLength, double baseLine, double ratio)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                List<Rectangle> rects = Items[i].Children.OfType<Rectangle>().ToList();
                List<ChartTextBlock> tags = Items[i].Children.OfType<ChartTextBlock>().ToList();
                double offset = 0;
                for (int j = 0; j < rects.Count; j++)
                {
                    var d = Datas[i].Values[j];
                    var len = d / ratio * perLength;
                    rects[j].Height = len;
                    double yoffset = baseLine - len;
                    if (ChartExtension.IsStack(Type))
                    {
                        // The running total gives each stacked segment's top: baseline 300 with
                        // lengths 40 and 60 gives tops 260 and 200.
                        offset += len;
                        yoffset = baseLine - offset;
                        tags[j].SetOrigion(new Point(tags[j].Origion.X, yoffset + len / 2));
                    }
                    else
                    {
                        int delta = 5;
                        // The label point sits 5 above the column top, or 5 above the baseline if
                        // the column is negative.
                        tags[j].SetOrigion(new Point(tags[j].Origion.X, Math.Min(yoffset - delta, baseLine - delta)));
                    }
                    rects[j].Margin = new Thickness(rects[j].Margin.Left, yoffset, 0, 0);
                }
            }
        }

    }
}
