/*
 * Copies a LiveTaskResult into a LiveCallbackReturnValue field by field, turning a null Message
 * into an empty string and carrying BusinessData over as Data.
 */
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    public static class LiveTaskResultExtension
    {
        public static LiveCallbackReturnValue ToLiveCallbackReturnValue(this LiveTaskResult taskResult)
        {
            return new LiveCallbackReturnValue()
            {
                ErrorCode = taskResult.ErrorCode,
                BusinessCode = taskResult.BusinessCode,
                IsSuccessful = taskResult.IsSuccessful,
                Message = taskResult.Message ?? string.Empty,
                Data = taskResult.BusinessData
            };
        }
    }
}
