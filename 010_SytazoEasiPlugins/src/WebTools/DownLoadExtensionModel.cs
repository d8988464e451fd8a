/*
 * Data contract carrying a download's address and name, read from the JSON keys url and name.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class DownloadExtensionModel
    {
        [DataMember(Name = "url")] public string Url { get; set; }

        [DataMember(Name = "name")] public string Name { get; set; }
    }
}
