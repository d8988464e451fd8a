using System;
using System.Security.Cryptography;
using System.Text;
using Sytazo.EasiNote.Customs;

namespace Sytazo.EasiNote.EsReporter
{
    /// <summary>
    /// 崩溃收集的配置
    /// </summary>
    public static class MYouConfig
    {
        /// <summary>
        /// 由应用键与设备码导出的 MD5，标识本机在崩溃收集中的身份
        /// </summary>
        public static string MyouDeriveMd5 =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(CustomEdition.Current.Info.MyouAppKey + Foundation.DeviceMD5Helper.DeviceCodeMd5))).ToLowerInvariant();
    }
}
