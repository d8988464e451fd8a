/*
 * Posts one uninstall-feedback record: Send builds a FeedbackRequest from the reason type, free
 * text and contact, posts it through a WebService created for that single call, and returns the
 * parsed FeedbackResponse to the caller.
 */
using System;
using System.Threading.Tasks;
using Sytazo.Net.Http;
using Sytazo.Net.WebServices;
using Sytazo.Net.WebServices.Monitors;
using Sytazo.EasiNote.Customs;

namespace NsisHelper.Feedback_
{
    public static class Feedback
    {
        public static async Task<FeedbackResponse> Send(UninstallType uninstallType, string reason, string contactWay)
        {
            var apiClient = new WebService(new WebServiceSettings());
            var request = new FeedbackRequest(uninstallType, reason, contactWay);
            var response = await apiClient.PostAsync<FeedbackResponse>(request);
            return response;
        }
    }

    public enum UninstallType
    {
        /// <summary>
        /// None means no reason was chosen; FeedbackRequest then sends Detailed 0 with no reason
        /// list and no contact.
        /// </summary>
        None = 0,
        
        LessFunctions,
        
        ComplexOperation
    }
}
