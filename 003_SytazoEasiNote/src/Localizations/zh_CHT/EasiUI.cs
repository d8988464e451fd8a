namespace Sytazo.EasiNote.Localizations.zh_CHT;

[System.CodeDom.Compiler.GeneratedCodeAttribute("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
public class EasiUI : IYamlCSharpDictionary
{
    public System.Collections.Generic.Dictionary<string, string> AsDictionary()
    {
        return new System.Collections.Generic.Dictionary<string, string>
        {
            { "Lang.Update.UpdateNow", "立即更新" },
            { "Lang.Update.NotUse", "關閉軟件" },
            { "Lang.Update.Login", "請登入" },
            { "Lang.Update.DownloadLatestVersion", "下載最新版本" },
            { "Lang.Update.TooLowTips", "版本有重要更新，修復已知問題，提升功能體驗" },
            { "Lang.Update.Recover", "嘗試修複" },
        };
    }
}
