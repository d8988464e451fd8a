/*
 * Groups a chart's kind, a 3D flag and the direction its data is read in; DisplayDataTypeHelper
 * supplies the default direction per kind.
 */
namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 图表类型结构体
    /// </summary>
    public class ChartTypeInfo
    {
        private Charts _type;

        /// <summary>
        /// 图表类型
        /// </summary>
        public Charts Type
        {
            get => _type;
            set => _type = value;
        }
        private bool _is3DChart;

        /// <summary>
        /// 是否为3D图
        /// </summary>
        public bool Is3DChart
        {
            get => _is3DChart;
            set => _is3DChart= value;
        }
        /// <summary>
        /// Not derived from Type: changing Type leaves this as it was, so callers set it, for
        /// example from GetDefaultDisplayDataType.
        /// </summary>
        private DisplayDataType _displayType;

        /// <summary>
        /// 数据展示方向
        /// </summary>
        public DisplayDataType DisplayType
        {
            get => _displayType;
            set => _displayType = value;
        }
    }
}
