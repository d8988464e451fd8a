/*
 * Builds one category of a stacked horizontal bar chart. All values share ItemPosition.Z, and each
 * segment starts where the previous one ended, moving toward -X. Segment length is the value
 * divided by info.Ratio and multiplied by info.PerLength. Each segment gets a label at its centre,
 * gathered in _detailList for GetTagDetails.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 柱状图的单个组件
    /// </summary>
    internal class CubeBarStackChartItem : IChart3DItem
    {
        //组件标签
        private List<TagDetail> _detailList;

        /// <summary>
        /// 创建图表的一组理柱体
        /// </summary>
        /// <param name="data">传进来的数据</param>
        /// <param name="info">基础的数据的一些信息</param> 
        /// <param name="index">数据索引</param>
        /// <param name="materials"></param>
        /// <returns>返回由模型合集</returns>
        public ModelVisual3D CreateChartItem(ChartData data, ChartItemInfo info, int index, List<Brush> materials)
        {
            _detailList = new List<TagDetail>();
            ModelVisual3D model = new ModelVisual3D();
            // 单个组件中有多少个数据
            int itemNum = data.Values.Count;
            //单个模型的长度
            double itemLength = info.ItemWidth;
            //物体的指定的位置
            double rulePositionX = info.ItemPosition.X;
            // The width along Z is ItemWidth capped at BoxInfo.MaxRenderValue. Unlike the grouped
            // bars, it is not split between the values.
            if (itemLength > BoxInfo.MaxRenderValue)
            {
                itemLength = BoxInfo.MaxRenderValue;
            }

            for (int i = 0; i < itemNum; i++)
            {
                var value = data.Values[i] / info.Ratio * info.PerLength;

                // Example: values 100 and 50 with Ratio 50 and PerLength 1 give lengths 2 and 1.
                // The first segment is centred at X - 1 and spans X to X - 2; the second is
                // centred at X - 2.5 and spans X - 2 to X - 3.
                Point3D center = new Point3D(rulePositionX - value / 2.0, info.ItemPosition.Y, info.ItemPosition.Z);
                var brush = ChartExtension.ToMaterial(MaterialService.GetBrushFromMaterial(materials, i));
                // This is the same 90-degree turn about Y as the grouped bars use, so the box's
                // height lies along X.
                ChartBoxVisual3D item = new ChartBoxVisual3D
                {
                    Center = center,
                    Material = brush,
                    Length = itemLength,
                    Height = value,
                    Width = BoxInfo.RenderYValue,
                    Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), 90), center)
                };

                _detailList.Add(ChartService.CreateTagDetail(center, data.Values[i].ToString(CultureInfo.InvariantCulture)));
                // Moving the start back by this segment's length stacks the next segment against
                // it, in list order.
                rulePositionX -= value;
                model.Children.Add(item);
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
