/*
 * Defines the JSON body posted to the uninstall-reason endpoint, with keys taken from the
 * DataMember names; the constructor fills every field from the user's choice.
 */
using Sytazo.Net.Http;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NsisHelper.Feedback_
{
    [Request("http://statistic.example/stat-service/api/v1/uninstaller/userUninstallReasons")]
    [DataContract]
    public class FeedbackRequest : JsonRequest
    {
        [DataMember(Name = "detailed")]
        public int Detailed { get; set; }

        [DataMember(Name = "systemCode")]
        public string SystemCode { get; }

        [DataMember(Name = "vos")]
        public List<UnistallReason>? ReasonList { get; set; }

        [DataMember(Name = "qq")]
        public string? ContactWay { get; set; }

        public FeedbackRequest(UninstallType uninstallType, string reason  , string contactWay)
        {
            SystemCode = @"EasiNote5";
            // With a reason type chosen, Detailed records which texts are present: 1 for reason
            // only, 2 for contact only, 3 for both, and it stays 0 when both are empty. The
            // both-present check runs last, so it overrides the first two; for example, reason
            // "slow" with an empty contact gives 1.
            if (uninstallType != UninstallType.None)
            {
                if (!string.IsNullOrEmpty(reason))
                {
                    Detailed = 1;
                }

                if (!string.IsNullOrEmpty(contactWay))
                {
                    Detailed = 2;
                }

                if (!string.IsNullOrEmpty(reason) && !string.IsNullOrEmpty(contactWay))
                {
                    Detailed = 3;
                }

                ReasonList = new List<UnistallReason>()
                {
                    new UnistallReason(uninstallType, reason)
                };

                ContactWay = contactWay;
            }
            else
            {
                Detailed = 0;
            }
        }
    }
}
