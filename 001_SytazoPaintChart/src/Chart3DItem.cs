/*
 * Wraps one group of 3D chart geometry. The constructor picks a generator for the requested Charts
 * type and asks it right away to build the model for this data point, so Model is ready when
 * construction returns. The same generator instance is kept so that GetDataTagDetails can later
 * return the labels it gathered while building. A type that GetTabelItemGenerator does not match
 * leaves both the generator and Model null.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 3D图表的一个组件，一些曲线或者方块
    /// </summary>
    public class Chart3DItem
    {
        /// <summary>
        /// 组件的模型组合
        /// </summary>
        public ModelVisual3D Model { get; set; }

        //图表类型
        private readonly IChart3DItem _itemGenerator;

        /// <summary>
        /// 生成单个组件的类
        /// </summary>
        /// <param name="data">传进来的一些数据</param>
        /// <param name="info">一些基础的数据</param>
        /// <param name="index"></param>
        /// <param name="type"></param>
        /// <param name="materials"></param>
        public Chart3DItem(ChartData data, ChartItemInfo info, int index, Charts type, List<Brush> materials)
        {
            // The generator must exist before Model is built, because for the bar generators
            // CreateChartItem also fills the tag list that GetDataTagDetails reads.
            _itemGenerator = GetTabelItemGenerator(type);
            Model = _itemGenerator?.CreateChartItem(data, info, index, materials);
        }

        /// <summary>
        /// 生成一个组件上面的标签
        /// </summary>
        /// <returns></returns>
        public List<TagDetail> GetDataTagDetails()
        {
            // Returns whatever tag list the generator holds. For the bar generators, this is the
            // list filled by the constructor's CreateChartItem call, not a new one.
            return _itemGenerator.GetTagDetails();
        }

        /// <summary>
        /// 根据提供的类型，返回对应的生成对象
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private IChart3DItem GetTabelItemGenerator(Charts type)
        {
            if (type == Charts.Histogram)
            {
                return new CubeHistogramChartItem();
            }
            else if (type == Charts.StackHistogram)
            {
                return new CubeStackChartItem();
            }
            else if (type == Charts.Line)
            {
                return new LineChartItem();
            }
            else if (type == Charts.Bar)
            {
                return new CubeBarChartItem();
            }
            else if (type == Charts.StackBar)
            {
                return new CubeBarStackChartItem();
            }
            else
            {
                return null;
            }
        }
    }
}
