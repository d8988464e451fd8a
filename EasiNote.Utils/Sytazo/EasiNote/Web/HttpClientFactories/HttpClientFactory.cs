using System.Net.Http;

namespace Sytazo.EasiNote.Web.HttpClientFactories
{
    /// <summary>
    /// 程序的 <see cref="IHttpClientFactory"/>：每次创建一个新的 <see cref="HttpClient"/>
    /// </summary>
    public class HttpClientFactory : IHttpClientFactory
    {
        public HttpClient GetHttpClient() => new HttpClient();
    }
}
