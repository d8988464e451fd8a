/*
 * Computes the MD5 digest of a file's bytes, streamed from disk, and returns it as a lowercase
 * hexadecimal string. A missing path is rejected up front with a FileNotFoundException carrying
 * the path.
 */
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sytazo.EasiPlugins.IO
{
    /// <summary>
    /// 文件抽象类。
    /// </summary>
    public static class FileAbstract
    {
        /// <summary>
        /// 获取指定文件的 MD5 值。
        /// </summary>
        public static string Md5(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            using var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            using var md5HashProvider = new MD5CryptoServiceProvider();
            var md5Bytes = md5HashProvider.ComputeHash(fileStream);
            var md5Builder = new StringBuilder();
            for (var i = 0; i < md5Bytes.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 16-byte
                // digest always yields 32 characters.
                md5Builder.Append(md5Bytes[i].ToString("x2", CultureInfo.InvariantCulture));
            }

            return md5Builder.ToString();
        }
    }
}
