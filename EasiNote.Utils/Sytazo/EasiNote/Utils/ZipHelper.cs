using ICSharpCode.SharpZipLib.Zip;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 解压时遇到已有文件的处理方式
    /// </summary>
    public enum ZipOverwrite
    {
        /// <summary>
        /// 总是覆盖
        /// </summary>
        Always = (int)FastZip.Overwrite.Always,
    }

    /// <summary>
    /// 压缩包
    /// </summary>
    public static class ZipHelper
    {
        /// <summary>
        /// 把 <paramref name="zipFile"/> 解压到 <paramref name="targetDirectory"/>；<paramref name="password"/> 为空时压缩包没有密码
        /// </summary>
        public static void ExtractZip(string zipFile, string targetDirectory, ZipOverwrite overwrite, string password)
        {
            new FastZip { Password = string.IsNullOrEmpty(password) ? null : password }
                .ExtractZip(zipFile, targetDirectory, (FastZip.Overwrite)overwrite, null, null, null, true);
        }
    }
}
