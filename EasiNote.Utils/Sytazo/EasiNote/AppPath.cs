namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的文件夹
    /// </summary>
    public class AppPath : IAppPath
    {
        /// <summary>
        /// 程序在用户应用数据目录下的文件夹（插件、日志、配置）
        /// </summary>
        public string ApplicationDataFolder { get; } = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Velsatec", "EasiNote5");

        /// <summary>
        /// 程序的数据文件夹：配置文件 Configs.fkv 与各用户的文件夹所在
        /// </summary>
        public string DataFolder => System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Velsatec", "EasiNote5C", "Data");

        /// <summary>
        /// 随程序发布的依赖文件（插件资源包等）
        /// </summary>
        public string AppdataDependencyFolder => System.IO.Path.Combine(ApplicationDataFolder, "Dependencies");

        /// <summary>
        /// 应用中心下载的缓存
        /// </summary>
        public string AppCenterCacheFolder => System.IO.Path.Combine(ApplicationDataFolder, "AppCenterCache");

        /// <summary>
        /// 程序的临时文件夹
        /// </summary>
        public string TempFolder => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EasiNote5");
    }
}
