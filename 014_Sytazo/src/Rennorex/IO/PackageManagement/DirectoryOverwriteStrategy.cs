namespace Rennorex.IO.PackageManagement
{
    /// <summary>
    /// 目标文件夹已存在时的处理方式。
    /// </summary>
    public enum DirectoryOverwriteStrategy
    {
        /// <summary>
        /// 删除已存在的目标文件夹后再移动。
        /// </summary>
        Overwrite,
    }
}
