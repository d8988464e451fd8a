/*
 * Maps the reply's statusCode and message and passes them on as the monitor code and text;
 * business success depends only on the HTTP status being 200, not on statusCode.
 */
using Sytazo.Net.Http;
using Sytazo.Net.WebServices.Monitors;
using System.Net;
using System.Runtime.Serialization;

namespace NsisHelper.Feedback_
{
    [DataContract]
    public class FeedbackResponse : JsonResponse, IApiMonitorResponse
    {
        [DataMember(Name = "statusCode")]
        public int Code { get; set; }

        [DataMember(Name = "message")]
        public string? Message { get; set; }

        public override bool IsSuccessBusiness => StatusCode == HttpStatusCode.OK;

        public int MonitorCode => this.Code;

        public string? MonitorMsg => this.Message;
    }
}
