/*
 * Draws one series as a row of boxes along X, one per value, standing on the base plane and
 * centred on info.ItemPosition.X inside the series width, with a value label above each box. The
 * labels stay in _tagDetails until GetTagDetails reads them, and each call to CreateChartItem
 * replaces the previous set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart {
    internal class CubeHistogramChartItem : IChart3DItem {
        /// <summary>
        /// Gap between neighbouring boxes and at both ends of the series width.
        /// </summary>
        private const double SpaceWidth = 0.1;
        private List<TagDetail> _tagDetails;
        public ModelVisual3D? CreateChartItem(ChartData data, ChartItemInfo info, int index, List<Brush> materials) {
            _tagDetails = new List<TagDetail>();
            ModelVisual3D modelVisual3D = new ModelVisual3D();
            //单个柱子的宽度最大为2.86
            double eachWidth = GetPerWidth(data, info);
            // Capping at BoxInfo.MaxRenderValue narrows the boxes but keeps them centred, because
            // posefirst below uses the capped width.
            eachWidth = (eachWidth > BoxInfo.MaxRenderValue) ? BoxInfo.MaxRenderValue : eachWidth;
            int count = data.Values.Count;
            double posefirst = info.ItemPosition.X + (count / 2.0) * eachWidth + (count / 2.0 - 0.5) * SpaceWidth;  //正负的不一样，需要设置不同的间隔。
            for (int j = 0; j < count; j++) {
                double y = posefirst - (j + 0.5) * eachWidth - j * SpaceWidth;
                Point3D position = new Point3D(y, info.ItemPosition.Y, info.ItemPosition.Z);
                // Example: value 50 with Ratio 10 and PerLength 1 gives height 5, so the box
                // centre sits 2.5 above the base and the label 1 above the top.
                double height = data.Values[j] / info.Ratio * info.PerLength;
                //柱型图
                //柱子底部位于坐标系的z坐标，柱型图的高度为height, 因此中心点为z+height/2
                Point3D boxCenter = new Point3D(position.X, position.Y, position.Z + height / 2);
                // Each box takes the material of its value index j, not of the series.
                ChartBoxVisual3D boxModel = new ChartBoxVisual3D { Center = boxCenter, Width = BoxInfo.RenderYValue, Length = eachWidth, Height = height, Material = MaterialService.GetBrushFromMaterial(materials, j).ToMaterial() };
                Point3D textPos = new Point3D(boxCenter.X, boxCenter.Y, boxCenter.Z + height / 2 + 1);
                _tagDetails.Add(ChartService.CreateTagDetail(textPos, data.Values[j].ToString(CultureInfo.InvariantCulture), null));
                modelVisual3D.Children.Add(boxModel);
            }
            return modelVisual3D;
        }

        /// <summary>
        /// 得到每个Box的宽度
        /// </summary>
        /// <returns></returns>
        private double GetPerWidth(ChartData data, ChartItemInfo info) {
            // Example: ItemWidth 10.4 and 3 values leave (10.4 - 4 * 0.1) / 3 = 3.33 per box.
            int count = data.Values.Count + 1;
            return (info.ItemWidth - count * SpaceWidth) / data.Values.Count;
        }

        public List<TagDetail>? GetTagDetails() {
            return _tagDetails;
        }
    }
}
