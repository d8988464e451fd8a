using System;

namespace Sytazo.Net.WebServices
{
    /// <summary>
    /// <see cref="WebService"/> 的设置
    /// </summary>
    public class WebServiceSettings
    {
        /// <summary>
        /// 设置 <see cref="Host"/> 默认值的环境变量名
        /// </summary>
        public const string HostVariable = "SYTAZO_WEBSERVICE_HOST";

        /// <summary>
        /// 替换请求地址中协议、主机与端口的地址（如 http://127.0.0.1:5080），路径与查询保持不变；
        /// 默认取环境变量 <see cref="HostVariable"/>，为空时使用请求自身的地址
        /// </summary>
        public string? Host { get; set; } = Environment.GetEnvironmentVariable(HostVariable);

        internal Uri Resolve(string url)
        {
            var uri = new Uri(url, UriKind.Absolute);
            return string.IsNullOrWhiteSpace(Host) ? uri : new Uri(new Uri(Host, UriKind.Absolute), uri.PathAndQuery);
        }
    }
}
