/*
 * Lists the chart module's storage contract types for the dotnetCampus Telescope exporter
 * interface. Each entry pairs a save-info type with its SaveInfoContractAttribute and a factory.
 * The attribute carries a contract name and a description, and the factory creates an empty
 * instance.
 */
namespace dotnetCampus.Telescope
{
    /// <summary>
    /// Telescope 框架的导出类。
    /// </summary>
    public class __AttributedTypesExport__ : ICompileTimeAttributedTypesExporter<object, Sytazo.Storage.SaveInfoContractAttribute>
    {
        /// <summary>
        /// The seven entries let a consumer of ICompileTimeAttributedTypesExporter find each type
        /// by its contract name, such as "Chart" or "ChartData", and create an instance by calling
        /// its factory delegate. Adding a save-info type to the chart module means adding an entry
        /// here with its own contract name.
        /// </summary>
        AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>[] ICompileTimeAttributedTypesExporter<object, Sytazo.Storage.SaveInfoContractAttribute>.ExportAttributeTypes() => new[]
            {
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.BackgroundSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("Background") { Description = "背景存储信息" },
                    () => new Sytazo.Paint.Chart.BackgroundSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.ChartDataSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("ChartData") { Description = "图表数据项" },
                    () => new Sytazo.Paint.Chart.ChartDataSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.ChartLegendSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("ChartLegend") { Description = "图例数据" },
                    () => new Sytazo.Paint.Chart.ChartLegendSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.ChartSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("Chart") { Description = "图表的存储" },
                    () => new Sytazo.Paint.Chart.ChartSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.ChartTextSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("ChartText") { Description = "图表标签的富文本内容" },
                    () => new Sytazo.Paint.Chart.ChartTextSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.CoordinateSkinSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("CoordinateSkin") { Description = "坐标系皮肤参数" },
                    () => new Sytazo.Paint.Chart.CoordinateSkinSaveInfo(){}),
                new AttributedTypeMetadata<object, Sytazo.Storage.SaveInfoContractAttribute>(
                    typeof (Sytazo.Paint.Chart.MaterialSaveInfo),
                    new Sytazo.Storage.SaveInfoContractAttribute("Material") { Description = "纹理的存储信息" },
                    () => new Sytazo.Paint.Chart.MaterialSaveInfo(){})
            };
    }
}
