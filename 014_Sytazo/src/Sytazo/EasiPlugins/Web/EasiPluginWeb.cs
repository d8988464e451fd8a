/*
 * Sends HTTP requests to the plugin server and turns each reply into a result that callers can use
 * without handling exceptions. The public GetAsync, PostAsync and DownloadAsync resolve a route
 * against Host through FormatUrl. Each runs a private core method with a client from the
 * container's factory and wraps it in CatchAsync, so a failure becomes null, default or false
 * after an Error log. For GET and POST, the body is read only on a 2xx status and is then handed
 * to the abstract ExtractDataCore overloads a subclass supplies. A null route or request still
 * throws to the caller, because those checks run before the try.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Web.HttpClientFactories;
using Sytazo.EasiPlugins.IO;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiPlugins.Web
{
    /// <summary>
    /// 插件服务中负责发送请求的类型。
    /// </summary>
    public abstract class EasiPluginWeb
    {
        private readonly ILogger _logger;

        /// <summary>
        /// 使用目标主机初始化 <see cref="EasiPluginWeb" /> 类的新实例。
        /// </summary>
        /// <param name="host">插件服务的目标主机。</param>
        /// <param name="logger">日志记录接口。</param>
        protected EasiPluginWeb(string host, ILogger logger)
        {
            // Host must not be null because FormatUrl prefixes every relative route with it, and
            // its format is not checked.
            Host = host ?? throw new ArgumentNullException(nameof(host));
            _logger = logger;
        }

        /// <summary>
        /// 获取插件服务的主机域名。
        /// </summary>
        public string Host { get; }

        #region 发送请求

        /// <summary>
        /// 获取请求。
        /// </summary>
        /// <param name="route">路由；请以 "/" 起始。</param>
        /// <param name="query">请求体；将会被自动序列化成 QueryString。</param>
        /// <typeparam name="TResult">响应的类型。</typeparam>
        /// <returns>响应的实例。</returns>
        public Task<TResult> GetAsync<TResult>(string route, object? query = null) where TResult : class
        {
            // This check sits outside the try, so a null route throws to the caller instead of
            // giving a default result.
            if (route is null) throw new ArgumentNullException(nameof(route));
            // This catch sees only exceptions raised while starting the call, such as from
            // logging. Errors inside the async core end up in the task and are handled by
            // CatchAsync.
            try
            {
                _logger.Trace(route);
                return CatchAsync(GetAsyncCore<TResult>(route, query), "请求访问网络时出现异常。", default);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "请求访问网络时出现异常。");
                return Task.FromResult<TResult>(default);
            }
        }

        /// <summary>
        /// 发起网络请求。
        /// </summary>
        /// <param name="route">路由；请以 "/" 起始。</param>
        /// <param name="request">请求体；将会被自动序列化成 JSON 对象。</param>
        public Task<bool> PostAsync(string route, object request)
        {
            if (route is null) throw new ArgumentNullException(nameof(route));
            if (request is null) throw new ArgumentNullException(nameof(request));
            try
            {
                _logger.Trace(route + " request=" + request.GetType().ToString());
                // The non-generic overload reports only success or failure, and its fallback on
                // any exception is false.
                return CatchAsync(PostAsyncCore(route, request), "请求访问网络时出现异常。", false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "请求访问网络时出现异常。");
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// 发起网络请求。
        /// </summary>
        /// <param name="route">路由；请以 "/" 起始。</param>
        /// <param name="request">请求体；将会被自动序列化成 JSON 对象。</param>
        /// <typeparam name="TResult">返回结果的类型。</typeparam>
        /// <returns>请求成功时，将会返回实例结果。</returns>
        public Task<TResult> PostAsync<TResult>(string route, object request) where TResult : class
        {
            if (route is null) throw new ArgumentNullException(nameof(route));
            if (request is null) throw new ArgumentNullException(nameof(request));
            try
            {
                _logger.Trace(route + " request=" + request.GetType().ToString());
                return CatchAsync(PostAsyncCore<TResult>(route, request), "请求访问网络时出现异常。", default);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "请求访问网络时出现异常。");
                return Task.FromResult<TResult>(default);
            }
        }

        private async Task<TResult?> GetAsyncCore<TResult>(string route, object? query) where TResult : class
        {
            // The serialized query is appended directly after the resolved URL, with "?" passed to
            // the serializer as the prefix.
            var url = FormatUrl(route) + QueryStringSerializer.Serialize(query, "?");

            _logger.Trace("GET <" + url + ">");
            // The client obtained from the container's factory is disposed by using when this
            // method ends.
            var factory = Container.Current.Get<IHttpClientFactory>();
            using var client = factory.GetHttpClient();
            var response = await client.GetAsync(url).ConfigureAwait(false);
            return await ExtractResponseMessage<TResult>(response).ConfigureAwait(false);
        }

        /// <summary>
        /// 发送 JSON 类型的请求主体的 POST 请求。
        /// </summary>
        /// <param name="route">插件服务中的路由。</param>
        /// <param name="request">请求对象，如果传入一个非 null 的对象，则使用 Json 原始对象作为请求体发送。</param>
        private async Task<bool> PostAsyncCore(string route, object request)
        {
            var url = FormatUrl(route);

            _logger.Trace("POST url=<" + url + ">");
            // The request object is serialized with Json.NET default settings and sent as a UTF-8
            // application/json body, and the same text is then logged as a code block.
            var body = JsonConvert.SerializeObject(request);
            var content = new StringContent(body, Encoding.UTF8, "application/json");
            var factory = Container.Current.Get<IHttpClientFactory>();
            using var client = factory.GetHttpClient();
            _logger.TraceCode("POST body=", "json", body);
            var response = await client.PostAsync(url, content).ConfigureAwait(false);
            return await ExtractResponseMessage(response).ConfigureAwait(false);
        }

        /// <summary>
        /// 发送 JSON 类型的请求主体的 POST 请求。
        /// </summary>
        /// <param name="route">插件服务中的路由。</param>
        /// <param name="request">请求对象，如果传入一个非 null 的对象，则使用 Json 原始对象作为请求体发送。</param>
        private async Task<TResult?> PostAsyncCore<TResult>(string route, object request) where TResult : class
        {
            // Same steps as the non-generic PostAsyncCore, except the body is parsed into TResult
            // instead of a success flag.
            var url = FormatUrl(route);

            _logger.Trace("POST url=<" + url + ">");
            var body = JsonConvert.SerializeObject(request);
            var content = new StringContent(body, Encoding.UTF8, "application/json");
            var factory = Container.Current.Get<IHttpClientFactory>();
            using var client = factory.GetHttpClient();
            _logger.TraceCode("POST body=", "json", body);
            var response = await client.PostAsync(url, content).ConfigureAwait(false);
            return await ExtractResponseMessage<TResult>(response).ConfigureAwait(false);
        }

        /// <summary>
        /// 提取响应内容中的主要数据。
        /// </summary>
        /// <param name="message">网络响应。</param>
        private async Task<bool> ExtractResponseMessage(HttpResponseMessage message)
        {
            // Success means 200 through 299, so 204 is read and parsed, while 301, 404 or 500
            // return false without touching the body.
            if (message.StatusCode >= System.Net.HttpStatusCode.OK && message.StatusCode < System.Net.HttpStatusCode.MultipleChoices)
            {
                _logger.Trace($"返回码 {((int)message.StatusCode).ToString(CultureInfo.InvariantCulture)} {message.StatusCode}，认为成功。");
                var result = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
                _logger.TraceCode("Response content=", "json", result);
                // The subclass decides success from the body, so a 200 reply can still come back
                // false.
                return ExtractDataCore(result);
            }
            else
            {
                _logger.Trace($"返回码 {((int)message.StatusCode).ToString(CultureInfo.InvariantCulture)} {message.StatusCode}，认为失败。");
                return false;
            }
        }

        /// <summary>
        /// 提取响应内容中的主要数据。
        /// </summary>
        /// <param name="message">网络响应。</param>
        private async Task<TResult?> ExtractResponseMessage<TResult>(HttpResponseMessage message) where TResult : class
        {
            // Same 2xx rule as the non-generic overload: outside it the result is null, and inside
            // it the subclass may still return null.
            if (message.StatusCode >= System.Net.HttpStatusCode.OK && message.StatusCode < System.Net.HttpStatusCode.MultipleChoices)
            {
                _logger.Trace($"返回码 {((int)message.StatusCode).ToString(CultureInfo.InvariantCulture)} {message.StatusCode}，认为成功。");
                var result = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
                _logger.TraceCode("Response content=", "json", result);
                return ExtractDataCore<TResult>(result);
            }
            else
            {
                _logger.Trace($"返回码 {((int)message.StatusCode).ToString(CultureInfo.InvariantCulture)} {message.StatusCode}，认为失败，返回默认值。");
                return default;
            }
        }

        #endregion

        #region 从响应 Json 中提取数据

        /// <summary>
        /// 从网络的响应内容中提取主要数据（核心逻辑部分）。
        /// </summary>
        /// <param name="response">服务器返回的内容。</param>
        /// <returns>提取出来的主要数据。</returns>
        protected abstract bool ExtractDataCore(string response);

        /// <summary>
        /// 从网络的响应内容中提取主要数据（核心逻辑部分）。
        /// </summary>
        /// <param name="response">服务器返回的内容。</param>
        /// <returns>提取出来的主要数据。</returns>
        protected abstract TResult? ExtractDataCore<TResult>(string response) where TResult : class;
        #endregion

        #region 下载文件

        /// <summary>
        /// 下载文件，并校验其大小和 MD5。
        /// </summary>
        /// <returns>下载成功且校验通过时返回 true。</returns>
        public Task<bool> DownloadAsync(string downloadingUrl, string downloadingFileName, long size, string md5)
        {
            // Unlike GET and POST, no argument is null-checked here. A null URL or file name
            // throws inside the async core, and CatchAsync turns that into false.
            try
            {
                _logger.Trace($"downloadingUrl=<{downloadingUrl}> downloadingFileName={downloadingFileName} {nameof(size)}={size.ToString(CultureInfo.InvariantCulture)} {nameof(md5)}={md5}");
                return CatchAsync(DownloadCoreAsync(downloadingUrl, downloadingFileName, size, md5), "下载过程中出现异常。", false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "下载过程中出现异常。");
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// 下载文件，并校验其大小和 MD5。
        /// </summary>
        /// <returns>下载成功且校验通过时返回 true。</returns>
        private async Task<bool> DownloadCoreAsync(string downloadingUrl, string downloadingFileName, long size, string md5)
        {
            var url = FormatUrl(downloadingUrl);

            _logger.Trace("下载 <" + url + ">");
            long fileSize = 0;
            // FileMode.Create overwrites any existing file at the path, and the file is opened
            // before the request starts. A non-success status makes GetStreamAsync throw, which
            // ends as false. Leaving this block disposes all three, so the file is closed before
            // it is hashed.
            using (var client = Container.Current.Get<IHttpClientFactory>().GetHttpClient())
            using (var fileStream = new FileStream(downloadingFileName, FileMode.Create))
            using (var httpStream = await client.GetStreamAsync(url).ConfigureAwait(false))
            {
                _logger.Trace("将网络流复制到文件流中……");
                await httpStream.CopyToAsync(fileStream).ConfigureAwait(false);
                // Length is read before the stream is disposed, and it equals the bytes written
                // because the file was created empty.
                fileSize = fileStream.Length;
            }

            _logger.Trace("检查已下载文件的大小和 MD5");
            // The hash is computed before the size check, so it runs even when the size already
            // fails.
            var fileMd5 = FileAbstract.Md5(downloadingFileName);
            // Both checks must pass: a file with the expected size of 1024 bytes but a different
            // hash returns false, as does any size mismatch. The downloaded file is not removed
            // here in either case.
            if (fileSize == size)
            {
                _logger.Trace($"校验大小：需要 {nameof(size)}={size} 实际 size={fileSize}，校验通过。");
                // The hash comparison ignores case, so the expected value may be given in upper or
                // lower case.
                if (string.Equals(fileMd5, md5, StringComparison.OrdinalIgnoreCase))
                {
                    _logger.Trace($"校验哈希：需要 {nameof(md5)}={md5} 实际 md5={fileMd5}，校验通过。");
                    return true;
                }
                else
                {
                    _logger.Warning($"校验哈希：需要 {nameof(md5)}={md5} 实际 md5={fileMd5}，校验不通过。");
                    return false;
                }
            }
            else
            {
                _logger.Warning($"校验大小：需要 size={size} 实际 size={fileSize}，校验不通过。");
                return false;
            }
        }
        #endregion
        #region 工具方法

        /// <summary>
        /// 将路由转换成可直接访问的网络地址。
        /// </summary>
        /// <param name="routeOrUrl">网络路由或网络地址。</param>
        /// <returns>格式化后的地址或路由。</returns>
        private string FormatUrl(string routeOrUrl)
        {
            if (routeOrUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                routeOrUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                return routeOrUrl;
            else
                return Host + routeOrUrl;
        }

        /// <summary>
        /// 等待任务完成；出现异常时记录日志并返回默认结果。
        /// </summary>
        private async Task<T> CatchAsync<T>(Task<T> task, string message, T fallback)
        {
            try
            {
                // Awaiting inside the try is what catches exceptions from the network call and
                // from ExtractDataCore, including malformed JSON.
                return await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, message);
                // The fallback is returned after logging, so callers cannot tell a thrown error
                // from a failure reported by the server.
                return fallback;
            }
        }

        #endregion
    }
}
