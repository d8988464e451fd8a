/*
 * Data contract for placing text with its font size, family, color and top and left position. The
 * wire keys are hyphenated, as in font-size, unlike the C# property names.
 */
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools
{
    [DataContract]
    public class InsertTextModel
    {
        [DataMember(Name = "text")] public string Text { get; set; }
        [DataMember(Name = "font-size")] public double FontSize { get; set; }
        [DataMember(Name = "font-family")] public string FontFamily { get; set; }
        [DataMember(Name = "color")] public string Color { get; set; }

        [DataMember(Name = "top")] public double Top { get; set; }
        [DataMember(Name = "left")] public double Left { get; set; }
    }
}
