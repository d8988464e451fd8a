namespace Sytazo.EasiNote.Localizations.zh_CHT;

public partial class EasiNote : IYamlCSharpDictionary
{
}
