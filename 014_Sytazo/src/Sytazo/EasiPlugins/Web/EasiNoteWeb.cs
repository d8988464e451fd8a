/*
 * Parses the JSON envelope returned by the plugin server for the base request class. An ErrorCode
 * of 0 counts as success, and the typed overload also needs non-null Data. Malformed JSON throws,
 * and the base class turns that into false or null.
 */
using Newtonsoft.Json;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.Web
{
    /// <inheritdoc />
    public class EasiNoteWeb : EasiPluginWeb
    {
        private readonly ILogger _logger;

        /// <inheritdoc />
        public EasiNoteWeb(string host, ILogger logger) : base(host, logger)
        {
            _logger = logger;
        }

        /// <inheritdoc />
        protected override bool ExtractDataCore(string response)
        {
            var result = JsonConvert.DeserializeObject<EnWebResponse>(response);
            // A null result, such as from a body that is the JSON literal null, is treated as
            // failure.
            if (result != null && result.ErrorCode == 0)
            {
                _logger.Trace($"返回数据 {result?.ErrorCode ?? 0}:{result?.Message ?? "null"} 表示成功，但不包含数据。");
                return true;
            }
            else
            {
                _logger.Trace($"返回的数据 {result?.ErrorCode ?? 0}:{result?.Message ?? "null"} 表示失败。");
                return false;
            }
        }

        /// <inheritdoc />
        protected override TResult ExtractDataCore<TResult>(string response)
        {
            var result = JsonConvert.DeserializeObject<EnWebResponse<TResult>>(response);
            // The pattern {} data matches only non-null Data, so a success code with no Data still
            // returns null.
            if (result != null && result.ErrorCode == 0 && result.Data is {} data)
            {
                _logger.Trace($"数据反序列化：" + (data?.GetType().FullName ?? "null"));
                return data;
            }
            else
            {
                _logger.Trace($"返回的数据 {result?.ErrorCode ?? 0}:{result?.Message ?? "null"} 无法识别，然而期望识别成 {typeof(TResult).FullName}。");
                return null;
            }
        }
    }
}
