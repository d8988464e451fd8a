using System.Net;

namespace Sytazo.Net.Http
{
    /// <summary>
    /// 由 JSON 响应体反序列化得到的响应；请求未能完成时各字段保持默认值，<see cref="StatusCode"/> 为 0
    /// </summary>
    public class JsonResponse
    {
        /// <summary>
        /// 响应的 HTTP 状态码
        /// </summary>
        public HttpStatusCode StatusCode { get; internal set; }

        /// <summary>
        /// 业务是否成功；默认为 HTTP 状态码表示成功
        /// </summary>
        public virtual bool IsSuccessBusiness => (int)StatusCode is >= 200 and < 300;
    }
}
