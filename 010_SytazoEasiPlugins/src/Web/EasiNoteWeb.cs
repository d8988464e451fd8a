/*
 * Turns a JSON response from the host into either a success flag or a typed payload. It
 * deserializes an envelope, treats an ErrorCode of 0 as success and logs each outcome through its
 * own logger reference.
 */
using Rennorex.Logging;
using Sytazo.EasiNote.Web;
using Newtonsoft.Json;

namespace Sytazo.EasiPlugins.Web;

public class EasiNoteWeb : EasiPluginWeb
{
    private readonly ILogger _logger;

    public EasiNoteWeb(string host, ILogger logger) : base(host, logger)
    {
        _logger = logger;
    }

    protected override bool ExtractDataCore(string response)
    {
        var configResponse = JsonConvert.DeserializeObject<EnWebResponse>(response);
        // A null envelope, such as from the JSON literal null, fails this pattern and is reported
        // as a failure.
        if (configResponse is { ErrorCode: 0 })
        {
            _logger.Trace($"返回数据 {configResponse?.ErrorCode ?? 0}:{configResponse?.Message ?? "null"} 表示成功，但不包含数据。");
            return true;
        }

        _logger.Trace($"返回的数据 {configResponse?.ErrorCode ?? 0}:{configResponse?.Message ?? "null"} 表示失败。");
        return false;
    }
            
    protected override TResult? ExtractDataCore<TResult>(string response) where TResult : default
    {
        var configResponse = JsonConvert.DeserializeObject<EnWebResponse<TResult>>(response);
        if (configResponse is { ErrorCode: 0 })
        {
            // An envelope with ErrorCode 0 but null Data still falls through, returns default and
            // is logged as unrecognized.
            if (configResponse.Data is { } data)
            {
                _logger.Trace("数据反序列化：" + (data?.GetType().FullName ?? "null"));
                return data;
            }
        }

        _logger.Trace($"返回的数据 {configResponse?.ErrorCode ?? 0}:{configResponse?.Message ?? "null"} 无法识别，然而期望识别成 {typeof(TResult).FullName}。");
        return default;
    }
}
