/*
 * Data contract for a named action call. Its params and ts fields are kept as raw strings, not
 * parsed here.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class PostApiModel
    {
        [DataMember(Name = "actionName")] public string ActionName { get; set; }
        [DataMember(Name = "params")] public string Params { get; set; }
        [DataMember(Name = "ts")] public string TimeStamp { get; set; }
    }
}
