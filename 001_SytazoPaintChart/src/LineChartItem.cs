/*
 * Wraps one series in a LineChartItemVisual3D coloured by the series index, and places a value
 * label 0.5 above each point the visual computed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart {
    internal class LineChartItem : IChart3DItem {
        private List<TagDetail> _tagDetails;
        public ModelVisual3D CreateChartItem(ChartData data, ChartItemInfo info, int index,
            List<Brush> materials) {
            _tagDetails = new List<TagDetail>();
            Material material = MaterialService.GetBrushFromMaterial(materials, index).ToMaterial();
            LineChartItemVisual3D lineChartItemVisual = new LineChartItemVisual3D(data,
                info);
            lineChartItemVisual.Material = material;
            // Height is the line's thickness; at the default 0, Tessellate returns no mesh.
            lineChartItemVisual.Height = 0.1;
            // The loop indexes Positions once per value, so Tessellate, which adds one point per
            // value, must already have filled it by this point.
            List<Point3D> lineChartPositions = lineChartItemVisual.Positions;
            for (int i = 0; i < data.Values.Count; i++) {
                Point3D boxCenter = new(lineChartPositions[i].X, lineChartPositions[i].Y,
                    lineChartPositions[i].Z + 0.5);
                string text = data.Values[i].ToString(CultureInfo.InvariantCulture);
                _tagDetails.Add(ChartService.CreateTagDetail(boxCenter,text, null));
            }
            return new ModelVisual3D { Children = { lineChartItemVisual } };
        }

        public List<TagDetail>? GetTagDetails() {
            return _tagDetails;
        }
    }
}
