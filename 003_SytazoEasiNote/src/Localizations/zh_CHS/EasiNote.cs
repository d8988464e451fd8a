using System.Reflection.Metadata;

namespace Sytazo.EasiNote.Localizations.zh_CHS
{
    public partial class EasiNote : IYamlCSharpDictionary
    {
    }

}
