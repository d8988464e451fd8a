using System;
using System.Security.Cryptography;
using System.Text;

namespace Sytazo.EasiNote.Foundation
{
    /// <summary>
    /// 本机的设备码
    /// </summary>
    public static class DeviceMD5Helper
    {
        /// <summary>
        /// 计算机名的 MD5（32 位小写十六进制），同一台机器不变
        /// </summary>
        public static string DeviceCodeMd5 { get; } =
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }
}
