using System;
using System.Security.Cryptography;
using System.Text;

namespace Sytazo.EasiNote.Web.Utils
{
    /// <summary>
    /// 网络请求的签名
    /// </summary>
    public static class WebRequestSignHelper
    {
        /// <summary>
        /// 以 <paramref name="key"/> 为密钥的 <paramref name="message"/> 的 HMAC-SHA256（UTF-8），小写十六进制
        /// </summary>
        public static string HmacSha256(string message, string key) =>
            Convert.ToHexStringLower(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(message)));
    }
}
