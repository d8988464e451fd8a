/*
 * Computes the MD5 digest of a file's bytes and returns it as lowercase hex, throwing
 * FileNotFoundException when the path does not exist.
 */
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sytazo.EasiPlugins.IO
{
    public static class FileAbstract
    {
        public static string Md5(string filePath)
        {
            if (!File.Exists(filePath)) throw new FileNotFoundException(filePath);

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    var hash = md5.ComputeHash(fs);
                    var sb = new StringBuilder();
                    // Each byte becomes two lowercase hex digits, so the 16-byte digest yields 32
                    // characters, and the invariant culture keeps the format the same in every
                    // locale.
                    for (var i = 0; i < hash.Length; i++) sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));

                    return sb.ToString();
                }
            }
        }
    }
}
