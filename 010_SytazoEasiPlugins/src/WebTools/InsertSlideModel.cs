/*
 * Data contract for adding a slide. InsertBeforeIndex is nullable, so an absent index stays null;
 * the background keys are hyphenated.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class InsertSlideModel
    {
        [DataMember(Name = "index")] public int? InsertBeforeIndex { get; set; }
        [DataMember(Name = "background-color")] public string BackgroundColor { get; set; }
        [DataMember(Name = "background-image")] public string BackgroundImage { get; set; }
    }
}
