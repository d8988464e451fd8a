namespace Sytazo.EasiNote.Localizations.en
{
    /// <summary>
    /// 本地化语言文本字典
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("dotnetCampus.YamlToCSharp", "2.1.0+d66508045da00774002e8bd984c421dcd94be293")]
    public partial class EasiNote : global::Sytazo.EasiNote.Localizations.IYamlCSharpDictionary
    {
    }
}
