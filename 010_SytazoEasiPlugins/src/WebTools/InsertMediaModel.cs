/*
 * Data contract holding a media URL and the top and left position for placing it.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class InsertMediaModel
    {
        [DataMember(Name = "url")] public string Url { get; set; }
        [DataMember(Name = "top")] public double Top { get; set; }
        [DataMember(Name = "left")] public double Left { get; set; }
    }
}
