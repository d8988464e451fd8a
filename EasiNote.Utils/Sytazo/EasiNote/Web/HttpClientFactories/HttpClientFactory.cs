using System.Net.Http;

namespace Sytazo.EasiNote.Web.HttpClientFactories
{
    /// <summary>
    /// 程序的 <see cref="IHttpClientFactory"/>：每次创建一个新的 <see cref="HttpClient"/>
    /// </summary>
    public class HttpClientFactory : IHttpClientFactory
    {
        public HttpClient GetHttpClient() => new HttpClient();

        /// <summary>
        /// 网络请求的设置
        /// </summary>
        public class HttpClientFactoryConfiguration : Configurations.Configuration
        {
            /// <summary>
            /// 不以 HTTP DNS 解析域名
            /// </summary>
            public bool NotUseHttpDns => GetBoolean() ?? false;

            /// <summary>
            /// 同时尝试 IPv6 与 IPv4 连接（Happy Eyeballs）
            /// </summary>
            public bool UseHappyEyeballs => GetBoolean() ?? true;
        }
    }
}
