/*
 * Supplies English texts for update prompts, keyed by dotted names, as a dictionary that
 * AsDictionary builds on request.
 */
namespace Sytazo.EasiNote.Localizations.en
{
    /// <summary>
    /// 本地化语言文本字典
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
    public class EasiUI : global::Sytazo.EasiNote.Localizations.IYamlCSharpDictionary
    {
        /// <summary>
        /// 获取包含了所有文本的字典
        /// </summary>
        public global::System.Collections.Generic.Dictionary<string, string> AsDictionary()
        {
            // A new dictionary is built on each call, so a caller that edits the result leaves
            // later calls unchanged.
            return new global::System.Collections.Generic.Dictionary<string, string>
            {
                // Entries use indexer assignment, so a repeated key would overwrite the earlier
                // value rather than throw.
                ["Lang.Update.DownloadLatestVersion"] = "Download latest version",
                ["Lang.Update.Login"] = "Log in",
                ["Lang.Update.NotUse"] = "Close",
                ["Lang.Update.Recover"] = "Try to Repair",
                ["Lang.Update.TooLowTips"] = "New version to fix bugs and improve performance",

                ["Lang.Update.UpdateNow"] = "Update now",
            };
        }
    }
}
