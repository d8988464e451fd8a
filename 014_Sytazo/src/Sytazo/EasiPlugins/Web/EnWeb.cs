/*
 * Wraps HTTP access to one server. GET and POST build a URL from a route, send the request (POST
 * bodies as JSON) and unwrap a JSON envelope whose data field becomes the typed result. The
 * download call streams a file to disk, then checks its length and MD5. Errors raised while a
 * request runs are logged and turned into null or false, so callers see failure only as an empty
 * result. Each call creates and disposes its own HttpClient, and the only state shared between
 * calls is the host prefix and the logger.
 */
#nullable disable

using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Sytazo.EasiPlugins.IO;
using Newtonsoft.Json;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiPlugins.Web
{
    /// <summary>
    /// EN 服务器。
    /// </summary>
    /// <remarks>
    /// EN 服务器协议：
    /// 每个请求都是 application/json 类型的字符串；
    /// 每个请求的返回值的状态码 400 之前都表示正确，400 ~ 499 都表示请求方的过失，500 ~ 599 表示服务器方的过失。
    /// </remarks>
    internal class EnWeb
    {
        private readonly ILogger _logger;

        public EnWeb(string host, ILogger logger)
        {
            // Host is joined to routes by plain concatenation in FormatUrl, so no slash is added:
            // host "H" and route "/r" give "H/r".
            Host = host ?? throw new ArgumentNullException(nameof(host));
            _logger = logger;
        }

        /// <summary>
        /// 主机。
        /// </summary>
        public string Host { get; }

        /// <summary>
        /// GET 模式访问指定的服务器路径。
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="route">要访问的路径。</param>
        public async Task<TResult> GetAsync<TResult>(string route) where TResult : class
        {
            // The null check sits outside the try block, so this argument error reaches the caller
            // instead of becoming a null result.
            if (route is null) throw new ArgumentNullException(nameof(route));

            try
            {
                _logger.Trace(route);
                // Null here covers network failures, non-2xx status codes, a nonzero error_code
                // and a missing data field alike, because ExtractResponseMessage returns null in
                // all of them.
                return await GetAsyncCore<TResult>(route).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "请求访问网络时出现异常。");
                // 未在网络可用时，查到服务器上是否有更新对我们的插件提供的预期用处不大，因此查不到也应该是无所谓的。
                return null;
            }
        }

        /// <summary>
        /// POST 模式访问指定的服务器路径。
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="route">要访问的路径。</param>
        /// <param name="request">访问时的请求数据。</param>
        public async Task<TResult> PostAsync<TResult>(string route, object request) where TResult : class
        {
            if (route is null) throw new ArgumentNullException(nameof(route));
            if (request is null) throw new ArgumentNullException(nameof(request));

            try
            {
                // Only the request's type name is logged here; the serialized body is traced later
                // in PostAsyncCore.
                _logger.Trace($"{route} request={request.GetType().ToString()}");
                return await PostAsyncCore<TResult>(route, request).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "请求访问网络时出现异常。");
                // 未在网络可用时，查到服务器上是否有更新对我们的插件提供的预期用处不大，因此查不到也应该是无所谓的。
                return null;
            }
        }

        /// <summary>
        /// Yields true only when the file is written and both its length and MD5 match. Any
        /// exception, such as a network or file-creation error, is logged and yields false.
        /// downloadingUrl may be absolute or a route relative to Host.
        /// </summary>
        public async Task<bool> DownloadAsync(string downloadingUrl, string downloadingFileName, long size, string md5)
        {
            try
            {
                _logger.Trace(
                    $"downloadingUrl=<{downloadingUrl}> downloadingFileName={downloadingFileName} size={size.ToString(CultureInfo.InvariantCulture)} md5={md5}");
                return await DownloadCoreAsync(downloadingUrl, downloadingFileName, size, md5).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "下载过程中出现异常。");
                return false;
            }
        }

        private async Task<TResult> GetAsyncCore<TResult>(string route) where TResult : class
        {
            var url = FormatUrl(route);
            _logger.Trace($"GET <{url}>");

            using var httpClient = new HttpClient();

            var response = await httpClient
                .GetAsync(url)
                .ConfigureAwait(false);
            return await ExtractResponseMessage<TResult>(response).ConfigureAwait(false);
        }

        private async Task<TResult> PostAsyncCore<TResult>(string route, object request) where TResult : class
        {
            var url = FormatUrl(route);
            _logger.Trace($"POST url=<{url}>");

            // Newtonsoft serializes the request object as given, so its members decide the body
            // the server sees.
            var jsonRequest = JsonConvert.SerializeObject(request);
            var httpRequest = new StringContent(jsonRequest, System.Text.Encoding.UTF8, "application/json");

            using var httpClient = new HttpClient();

            _logger.TraceCode("POST body=", "json", jsonRequest);

            var response = await httpClient
                .PostAsync(url, httpRequest)
                .ConfigureAwait(false);
            return await ExtractResponseMessage<TResult>(response).ConfigureAwait(false);
        }

        /// <summary>
        /// Requires a 2xx status before the body is read at all. For example, a 404 returns null at
        /// once, while a 200 whose body has error_code 3 logs that code with its message and also
        /// returns null.
        /// </summary>
        private async Task<TResult> ExtractResponseMessage<TResult>(HttpResponseMessage message)
            where TResult : class
        {
            if (message.StatusCode >= (System.Net.HttpStatusCode)200 &&
                message.StatusCode < (System.Net.HttpStatusCode)300)
            {
                _logger.Trace($"返回码 {(int)message.StatusCode:D} {message.StatusCode}，认为成功。");

                var text = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
                _logger.TraceCode("Response content=", "json", text);
                // Newtonsoft honors the DataMember names, so the JSON keys "data", "error_code"
                // and "message" fill the matching properties.
                var response = JsonConvert.DeserializeObject<EnWebResponse<TResult>>(text);
                // If the JSON has no error_code key, ErrorCode stays 0, so a body with only data
                // still counts as success.
                if (response != null && response.ErrorCode == 0)
                {
                    var data = response.Data;
                    if (data != null)
                    {
                        _logger.Trace($"数据反序列化：{data?.GetType().FullName ?? "null"}");
                        return response.Data;
                    }
                }

                // When deserialization gives null, for example for an empty body, the log falls
                // back to 0 and "null".
                _logger.Trace($"返回的数据 {response?.ErrorCode ?? 0}:{response?.Message ?? "null"} 无法识别，然而期望识别成 {typeof(TResult).FullName}。");
                return null;
            }

            _logger.Trace($"返回码 {(int)message.StatusCode:D} {message.StatusCode}，认为失败，返回默认值。");

            return null;
        }

        private async Task<bool> DownloadCoreAsync(string downloadingUrl, string downloadingFileName, long size, string md5)
        {
            var downloadUrl = FormatUrl(downloadingUrl);
            _logger.Trace($"下载 <{downloadUrl}>");

            // The inner block disposes the client and both streams before hashing, so the file is
            // flushed and closed when it is read again for the MD5.
            var targetLength = 0L;
            {
                using var httpClient = new HttpClient();
                // FileMode.Create replaces any existing file at this path.
                using var fileStream = new System.IO.FileStream(downloadingFileName, System.IO.FileMode.Create);
                using var httpStream = await httpClient.GetStreamAsync(downloadUrl).ConfigureAwait(false);

                _logger.Trace("将网络流复制到文件流中……");
                await httpStream.CopyToAsync(fileStream).ConfigureAwait(false);

                // The length is read here, while the file stream is still open inside the block.
                targetLength = fileStream.Length;
            }

            _logger.Trace($"检查已下载文件的大小和 MD5");
            var actualMd5 = FileAbstract.Md5(downloadingFileName);
            // Size is checked first. On a mismatch the result is false and the hash is never
            // compared.
            if (targetLength == size)
            {
                _logger.Trace($"校验大小：需要 size={size} 实际 size={targetLength}，校验通过。");
                // The comparison ignores case, so upper-case and lower-case hex digests match.
                if (string.Equals(actualMd5, md5, StringComparison.OrdinalIgnoreCase))
                {
                    _logger.Trace($"校验哈希：需要 md5={md5} 实际 md5={actualMd5}，校验通过。");
                    return true;
                }
                else
                {
                    _logger.Warning($"校验哈希：需要 md5={md5} 实际 md5={actualMd5}，校验不通过。");
                    return false;
                }
            }
            else
            {
                _logger.Warning($"校验大小：需要 size={size} 实际 size={targetLength}，校验不通过。");
                return false;
            }
        }

        private string FormatUrl(string routeOrUrl)
        {
            return routeOrUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                   routeOrUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                ? routeOrUrl
                : Host + routeOrUrl;
        }
    }

    /// <summary>
    /// 访问 EN 服务器后返回的结果。
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class EnWebResponse
    {
        /// <summary>
        /// Typed as object, so Newtonsoft leaves nested JSON as its own token types instead of a
        /// specific class.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "data")]
        public object Data { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "error_code")]
        public int ErrorCode { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// 访问 EN 服务器后返回的结果。
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class EnWebResponse<T>
        where T : class
    {
        /// <summary>
        /// ExtractResponseMessage treats a null value here as failure, even when ErrorCode is 0.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "data")]
        public T Data { get; set; }

        /// <summary>
        /// ExtractResponseMessage accepts only 0 as success; any other value makes it return null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "error_code")]
        public int ErrorCode { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
