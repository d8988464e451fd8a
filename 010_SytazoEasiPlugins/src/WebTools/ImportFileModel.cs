/*
 * Data contract for an import request: the key url fills FileUrl and fileType fills FileType.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class ImportFileModel
    {
        [DataMember(Name = "url")] public string FileUrl { get; set; }
        [DataMember(Name = "fileType")] public string FileType { get; set; }
    }
}
