using System.Net.Http;

namespace Sytazo.Net.HttpServices
{
    /// <summary>
    /// 为网络请求提供 <see cref="HttpClient"/>
    /// </summary>
    public interface IHttpClientProvider
    {
        /// <summary>
        /// 获取一个新的 <see cref="HttpClient"/>，由调用方释放
        /// </summary>
        HttpClient GetHttpClient();
    }
}
