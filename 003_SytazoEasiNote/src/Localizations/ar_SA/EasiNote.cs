namespace Sytazo.EasiNote.Localizations.ar_SA;

public partial class EasiNote : Sytazo.Localization.IYamlCSharpDictionary
{
}
