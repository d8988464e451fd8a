namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的文件夹，由 <see cref="EN.Path"/> 提供
    /// </summary>
    public interface IAppPath
    {
        /// <summary>
        /// 程序在用户应用数据目录下的文件夹
        /// </summary>
        string ApplicationDataFolder { get; }

        /// <summary>
        /// 随程序发布到用户应用数据目录下的依赖文件（插件资源包等）的文件夹
        /// </summary>
        string AppdataDependencyFolder { get; }
    }
}
