namespace Sytazo.EasiNote.Localizations.ar_SA;

[System.CodeDom.Compiler.GeneratedCodeAttribute("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
public class EasiUI : Sytazo.Localization.IYamlCSharpDictionary
{
    /// <inheritdoc />
    public System.Collections.Generic.Dictionary<string, string> AsDictionary() => new System.Collections.Generic.Dictionary<string, string>
    {
        { "Lang.Update.UpdateNow", "Update now" },
        { "Lang.Update.Login", "Log in" },
        { "Lang.Update.DownloadLatestVersion", "Download latest version" },
        { "Lang.Update.Recover", "Try to Repair" },
    };
}
