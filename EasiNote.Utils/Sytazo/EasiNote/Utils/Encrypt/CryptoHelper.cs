using System;
using System.Security.Cryptography;
using System.Text;

namespace Sytazo.EasiNote.Utils.Encrypt
{
    /// <summary>
    /// Always 32 lowercase hex characters. A null text throws ArgumentNullException.
    /// </summary>
    public static class CryptoHelper
    {
        /// <summary>
        /// <paramref name="text"/>（UTF-8）的 32 位小写十六进制 MD5
        /// </summary>
        public static string Encrypt32(string text) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
