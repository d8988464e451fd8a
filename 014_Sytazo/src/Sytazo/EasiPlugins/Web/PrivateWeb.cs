/*
 * Response handling for a private server: a plain response always counts as success, and typed
 * data is read as JSON with Newtonsoft.Json.
 */
#nullable disable

using Newtonsoft.Json;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.Web
{
    public class PrivateWeb : EasiPluginWeb
    {
        private readonly ILogger _logger;

        public PrivateWeb(string host, ILogger logger) : base(host, logger)
        {
            _logger = logger;
        }

        protected override bool ExtractDataCore(string response)
        {
            return true;
        }

        protected override TResult ExtractDataCore<TResult>(string response)
        {
            var result = JsonConvert.DeserializeObject<TResult>(response);
            if (result != null)
            {
                _logger.Trace($"私有服务：数据反序列化：{result?.GetType().FullName ?? "null"}");
                return result;
            }

            _logger.Trace($"私有服务：返回的数据无法识别，然而期望识别成 {typeof(TResult).FullName}。");
            // JSON null or an empty body deserializes to null; that is logged and returned instead
            // of throwing.
            return null;
        }
    }
}
