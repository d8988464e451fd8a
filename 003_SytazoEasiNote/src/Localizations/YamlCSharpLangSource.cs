/*
 * Supplies the fixed set of localized string sources. Each of four cultures is paired with two
 * generated dictionaries, EasiNote and EasiUI. Each dictionary is wrapped in a
 * YamlCSharpLangReader, so a consumer of ILanguageSource reads strings through the same reader
 * type for every culture.
 */
using Sytazo.EasiNote.Localizations.ar_SA;
using Sytazo.EasiNote.Localizations.en;
using Sytazo.EasiNote.Localizations.zh_CHS;
using Sytazo.EasiNote.Localizations.zh_CHT;
using Sytazo.Windows.Localization;
using System.Collections.Generic;
using System.Globalization;
using EasiNoteARLang = Sytazo.EasiNote.Localizations.ar_SA.EasiNote;
using EasiNoteARUi = Sytazo.EasiNote.Localizations.ar_SA.EasiUI;
using EasiNoteENLang = Sytazo.EasiNote.Localizations.en.EasiNote;
using EasiNoteENUi = Sytazo.EasiNote.Localizations.en.EasiUI;
using EasiNoteCHSLang = Sytazo.EasiNote.Localizations.zh_CHS.EasiNote;
using EasiNoteCHSUi = Sytazo.EasiNote.Localizations.zh_CHS.EasiUI;
using EasiNoteCHTLang = Sytazo.EasiNote.Localizations.zh_CHT.EasiNote;
using EasiNoteCHTUi = Sytazo.EasiNote.Localizations.zh_CHT.EasiUI;

namespace Sytazo.EasiNote.Localizations
{
    /// <summary>
    /// 本地字符配置源
    /// </summary>
    class YamlCSharpLangSource : ILanguageSource
    {
        public IEnumerable<Language> GetLanguages()
        {
            // Each culture appears twice, once per dictionary, so GetLanguages returns eight
            // Language entries. Because the reader ignores its culture argument, the CultureInfo
            // given here is the only thing tying a dictionary to its language.
            var languages = new[]
            {
                new Language(new CultureInfo("ar-SA"), new YamlCSharpLangReader(new EasiNoteARLang() )),
                new Language(new CultureInfo("ar-SA"), new YamlCSharpLangReader(new EasiNoteARUi() )),

                new Language(new CultureInfo("en"), new YamlCSharpLangReader(new EasiNoteENLang() )),
                new Language(new CultureInfo("en"), new YamlCSharpLangReader(new EasiNoteENUi() )),

                new Language(new CultureInfo("zh-CHS"), new YamlCSharpLangReader(new EasiNoteCHSLang() )),
                new Language(new CultureInfo("zh-CHS"), new YamlCSharpLangReader(new EasiNoteCHSUi() )),

                new Language(new CultureInfo("zh-CHT"), new YamlCSharpLangReader(new EasiNoteCHTLang() )),
                new Language(new CultureInfo("zh-CHT"), new YamlCSharpLangReader(new EasiNoteCHTUi() )),
            };

            // Every call builds a new array with new readers and dictionary objects, so repeated
            // calls share no instances.
            return languages;
        }
    }
}
