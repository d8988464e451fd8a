/*
 * Draws one series as a column of boxes stacked along Z at the series position, one per value.
 * Each box gets a value label at its centre, which GetTagDetails returns after CreateChartItem has
 * run.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart {
    internal class CubeStackChartItem : IChart3DItem {
        private List<TagDetail> _tagDetails;
        public ModelVisual3D? CreateChartItem(ChartData data, ChartItemInfo info, int index, List<Brush> materials) {
            _tagDetails = new List<TagDetail>();
            ModelVisual3D modelVisual3D = new ModelVisual3D();
            //单个柱子的宽度最大为2.86
            double eachWidth = info.ItemWidth;
            eachWidth = (eachWidth > BoxInfo.MaxRenderValue) ? BoxInfo.MaxRenderValue : eachWidth;
            double zPosition = info.ItemPosition.Z;//Z坐标
            //基于坐标轴的原点，创建子串行的盒子类，因此需要计算盒子的中心点的z轴坐标
            for (int j = 0; j < data.Values.Count; j++) {
                double height = data.Values[j] / info.Ratio * info.PerLength;
                // zPosition advances half a box before placing the centre and half after, so each
                // step ends at that box's top. Example: values 2 and 3 with Ratio 1 and PerLength
                // 1 from base 0 give centres 1 and 3.5 and a top at 5.
                zPosition += height / 2;
                Point3D position = new Point3D(info.ItemPosition.X, info.ItemPosition.Y, zPosition);
                // Material by value index j, so each layer keeps its colour across series.
                ChartBoxVisual3D boxModel = new ChartBoxVisual3D { Center = position, Width = BoxInfo.RenderYValue, Length = eachWidth, Material = MaterialService.GetBrushFromMaterial(materials, j).ToMaterial(), Height = height };
                _tagDetails.Add(ChartService.CreateTagDetail(position, data.Values[j].ToString(CultureInfo.InvariantCulture), null));
                zPosition += height / 2;
                modelVisual3D.Children.Add(boxModel);
            }
            return modelVisual3D;
        }

        public List<TagDetail>? GetTagDetails() {
            return _tagDetails;
        }
    }
}
