using System.Net.Http;
using Sytazo.Net.HttpServices;

namespace Sytazo.EasiNote.Web.HttpClientFactories
{
    /// <summary>
    /// 为网络请求提供 <see cref="HttpClient"/>
    /// </summary>
    public interface IHttpClientFactory : IHttpClientProvider
    {
    }
}
