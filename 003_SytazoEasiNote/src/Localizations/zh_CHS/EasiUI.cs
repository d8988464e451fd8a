/*
 * Supplies Simplified Chinese text for update prompts as a key-to-text map, keyed by dotted names
 * under Lang.Update.
 */
namespace Sytazo.EasiNote.Localizations.zh_CHS
{
    
    [global::System.CodeDom.Compiler.GeneratedCode("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
    public class EasiUI: IYamlCSharpDictionary
    {
        /// <summary>
        /// Builds a new dictionary on every call, so a caller can change the result without
        /// affecting later calls.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> AsDictionary()
        {
            // Each key must stay unique, because a repeated key in this collection initializer
            // would throw ArgumentException when the method runs.
            return new System.Collections.Generic.Dictionary<string, string>()
            {
                {
                    "Lang.Update.DownloadLatestVersion",
                    @"下载最新版本"
                },
                {
                    "Lang.Update.Login",
                    @"请登录"
                },
                {
                    "Lang.Update.NotUse",
                    @"关闭软件"
                },
                {
                    "Lang.Update.Recover",
                    @"尝试修复"
                },
                {
                    "Lang.Update.TooLowTips",
                    @"版本有重要更新，修复已知问题，提升功能体验"
                },
                {
                    "Lang.Update.UpdateNow",
                    @"立即更新"
                }
            };
        }
    }
}
