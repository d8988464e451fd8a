/*
 * One entry in the request's reason list, pairing a fixed reason id with the user's own text.
 */
using System.Runtime.Serialization;

namespace NsisHelper.Feedback_
{
    [DataContract]
    public class UnistallReason
    {
        [DataMember(Name = "reasonId")]
        public string ReasonId { get; }

        [DataMember(Name = "uninstallDesc")]
        public string Reason { get; set; }

        /// <summary>
        /// 自己写的理由记录
        /// </summary>
        public UnistallReason(UninstallType uninstallType, string reason)
        {
            // LessFunctions gets its own id, and every other type, ComplexOperation included, gets
            // the second id.
            ReasonId = uninstallType == UninstallType.LessFunctions ? "5d4727081821402c81f24e3e5dbb90c2" : "f0075c78ba6f45619d90cd4e58da35f8";
            Reason = reason;
        }
    }
}
