/*
 * Copies a ReturnValue into a LiveCallbackReturnValue field by field, turning a null Message into
 * an empty string, the same shape the LiveTaskResult conversion produces.
 */
using Calnelio.Live.Api;
using Sytazo.EasiNote.Web;

namespace Calnelio.Live.UI
{
    public static class ReturnValueExtension
    {
        public static LiveCallbackReturnValue ToLiveCallbackReturnValue(this ReturnValue taskResult)
        {
            return new LiveCallbackReturnValue()
            {
                ErrorCode = taskResult.ErrorCode,
                BusinessCode = taskResult.BusinessCode,
                IsSuccessful = taskResult.IsSuccessful,
                Message = taskResult.Message ?? string.Empty,
                Data = taskResult.Data
            };
        }
    }
}
