/*
 * Builds one category of a grouped horizontal bar chart. Each value in data.Values becomes its own
 * rounded box: the boxes sit side by side along Z, each grows from ItemPosition.X toward -X, and
 * each gets a right-aligned label beyond its end. Bar length is the value divided by info.Ratio
 * and multiplied by info.PerLength. Every CreateChartItem call replaces _detailList, which
 * GetTagDetails returns.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 柱状图的单个组件
    /// </summary>
    internal class CubeBarChartItem : IChart3DItem
    {
        //组件标签
        private List<TagDetail> _detailList;

        /// <summary>
        /// 创建图表的一组理柱体
        /// </summary>
        /// <param name="data">表格数据</param>
        /// <param name="info">图表数据</param>
        /// <param name="index">数据所在的索引坐标</param>
        /// <param name="materials"></param>
        /// <returns></returns>
        public ModelVisual3D CreateChartItem(ChartData data, ChartItemInfo info, int index, List<Brush> materials)
        {
            _detailList = new List<TagDetail>();
            ModelVisual3D model = new ModelVisual3D();
            int itemNum = data.Values.Count;
            //方块之间的间隔
            double specialLength = 0.05;
            //计算单个方块的长度
            double itemLength = (info.ItemWidth - specialLength * (itemNum - 1)) / itemNum;
            if (itemLength > BoxInfo.MaxRenderValue)
            {
                itemLength = BoxInfo.MaxRenderValue;
            }

            // The top edge of the group, placed so the bars are centred on ItemPosition.Z. In the
            // example it is Z + 1.5, and the loop puts the bar centres at Z + 1.017, Z and Z -
            // 1.017.
            double zStartValue = info.ItemPosition.Z + itemNum / 2.0 * itemLength + (itemNum - 1) / 2.0 * specialLength;
            for (int i = 0; i < itemNum; i++)
            {
                double endZValue = zStartValue - (i + 0.5) * itemLength - i * specialLength;
                // For example, the value 250 with Ratio 100 and PerLength 2 renders 5 long.
                // Centring at X - 2.5 makes the bar span ItemPosition.X to ItemPosition.X - 5.
                var value = data.Values[i] / info.Ratio * info.PerLength;
                Point3D center = new Point3D(info.ItemPosition.X - value / 2, info.ItemPosition.Y, endZValue);
                var brush = ChartExtension.ToMaterial(MaterialService.GetBrushFromMaterial(materials, i));
                // The box is built with its height on Z. It is rotated 90 degrees about Y around
                // its own centre, which turns that height onto X and its length onto Z without
                // moving the centre.
                ChartBoxVisual3D item = new ChartBoxVisual3D
                {
                    Material = brush,
                    Center = center,
                    Width = BoxInfo.RenderYValue,
                    Height = value,
                    Length = itemLength,
                    Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), 90), center)
                };
                model.Children.Add(item);
                // The label sits at the bar's outer end (ItemPosition.X - value), plus
                // RenderYValue further along -X.
                TagDetail tagDetail = ChartService.CreateTagDetail(new Point3D(center.X - value / 2 - BoxInfo.RenderYValue, center.Y, center.Z), data.Values[i].ToString(CultureInfo.InvariantCulture));
                tagDetail.HorizontalAlignment = HorizontalAlignment.Right;
                _detailList.Add(tagDetail);
            }
            return model;
        }

        /// <summary>
        /// 生成各个组件对应的标签
        /// </summary>
        /// <returns></returns>
        public List<TagDetail> GetTagDetails()
        {
            return _detailList;
        }
    }
}
