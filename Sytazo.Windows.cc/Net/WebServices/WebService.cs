using System;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sytazo.IO;
using Sytazo.Net.Http;
using Sytazo.Net.WebServices.Monitors;

namespace Sytazo.Net.WebServices
{
    /// <summary>
    /// 把 <see cref="JsonRequest"/> 以 JSON 发送到其 <see cref="RequestAttribute"/> 标记的地址，并读取 JSON 响应
    /// </summary>
    public class WebService
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly WebServiceSettings _settings;

        public WebService(WebServiceSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// POST 请求并读取响应；网络错误或响应体不是 JSON 时不抛出，记录日志并返回只带状态码（未连上时为 0）的响应
        /// </summary>
        public async Task<T> PostAsync<T>(JsonRequest request) where T : JsonResponse, new()
        {
            var attribute = request.GetType().GetCustomAttribute<RequestAttribute>()
                            ?? throw new InvalidOperationException($"{request.GetType()} 没有标记 [Request] 地址。");
            var uri = _settings.Resolve(attribute.Url);
            var response = new T();
            try
            {
                using var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                using var message = await Client.PostAsync(uri, content).ConfigureAwait(false);
                response.StatusCode = message.StatusCode;
                var body = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(body) && JsonConvert.DeserializeObject<T>(body) is { } parsed)
                {
                    parsed.StatusCode = message.StatusCode;
                    response = parsed;
                }
            }
            catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException)
            {
                Log.Error($"请求 {uri} 失败。", e);
                return response;
            }

            if (!response.IsSuccessBusiness && response is IApiMonitorResponse monitor)
            {
                Log.Warn($"请求 {uri} 的业务失败：{(int)response.StatusCode} {monitor.MonitorCode} {monitor.MonitorMsg}");
            }

            return response;
        }
    }
}
