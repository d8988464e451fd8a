using System.Collections.Generic;
using Point3D = Sytazo.Storage.Standard.Point3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 图表的存储
    /// </summary>
    [Sytazo.Storage.SaveInfoContract("Chart", Description = "图表的存储")]
    public class ChartSaveInfo : Sytazo.Paint.Framework.ElementSaveInfo
    {
        /// <summary>
        /// 图表的数据列表
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Data", Description = "图表数据", IsRequired = true)]
        public List<ChartDataSaveInfo> Data { get; set; }

        /// <summary>
        /// 图例的设置数据
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Legend", Description = "图例数据")]
        public ChartLegendSaveInfo Legend { get; set; }

        /// <summary>
        /// 数据标签的显隐
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("DataTagVisible", Description = "是否显示数据标签")]
        public bool DataTagVisible { get; set; }

        /// <summary>
        /// 三维图表相机的位置
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("CameraPosition", Description = "三维图表的相机位置")]
        public Point3D CameraPosition { get; set; }

        /// <summary>
        /// 图表的类型
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("ChartType", Description = "图表类型")]
        public Charts ChartType { get; set; }

        /// <summary>
        /// 是否是三维图表
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Is3DChart", Description = "是否为三维图表")]
        public bool Is3DChart { get; set; }

        /// <summary>
        /// 纹理列表
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Materials", Description = "图表纹理")]
        public List<MaterialSaveInfo> Materials { get; set; }

        /// <summary>
        /// 坐标系皮肤列表
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("CoordinateSkin", Description = "图表坐标轴皮肤参数")]
        public CoordinateSkinSaveInfo CoordinateSkin { get; set; }

        /// <summary>
        /// 总的初始化大小
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("ChartInitSize", Description = "图表初始化的大小")]
        public Sytazo.Storage.Standard.Size ChartInitSize { get; set; }

        /// <summary>
        /// 背影
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Background", Description = "背景")]
        public BackgroundSaveInfo Background { get; set; }

        /// <summary>
        /// 显示数据类型
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("DataType", Description = "显示数据类型")]
        public DisplayDataType DataType { get; set; }
    }
}
