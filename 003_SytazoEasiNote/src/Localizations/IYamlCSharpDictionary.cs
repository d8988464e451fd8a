namespace Sytazo.EasiNote.Localizations
{
    /// <summary>
    /// 由 YAML 语言文件生成的本地化语言文本字典
    /// </summary>
    public interface IYamlCSharpDictionary
    {
        /// <summary>
        /// 获取包含了所有文本的字典
        /// </summary>
        global::System.Collections.Generic.Dictionary<string, string> AsDictionary();
    }
}

namespace Sytazo.Localization
{
    /// <summary>
    /// 另一版本的生成器所用的名称，与 <see cref="Sytazo.EasiNote.Localizations.IYamlCSharpDictionary"/> 相同
    /// </summary>
    public interface IYamlCSharpDictionary : global::Sytazo.EasiNote.Localizations.IYamlCSharpDictionary
    {
    }
}
