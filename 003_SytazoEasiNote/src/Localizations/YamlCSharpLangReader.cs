/*
 * Adapts a generated YAML dictionary object to ILanguageReader. Read ignores the requested culture
 * and returns whatever AsDictionary yields.
 */
using Sytazo.Windows.Localization;
using System.Collections.Generic;
using System.Globalization;

namespace Sytazo.EasiNote.Localizations
{
    class YamlCSharpLangReader : ILanguageReader
    {
        internal YamlCSharpLangReader(IYamlCSharpDictionary csharpLang)
        {
            CSharpLang = csharpLang;
        }

        IYamlCSharpDictionary CSharpLang { get; }

        public Dictionary<string, string> Read(CultureInfo culture)
        {
            var res = CSharpLang.AsDictionary();
            return res;
        }
    }
}
