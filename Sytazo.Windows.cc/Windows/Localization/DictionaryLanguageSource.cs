using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 由内存中的字典组成的语言来源，按区域设置：<c>[culture] = dictionary</c>
    /// </summary>
    public class DictionaryLanguageSource : ILanguageSource
    {
        private readonly Dictionary<CultureInfo, Dictionary<string, string>> _languages = new();

        /// <summary>
        /// 设置指定区域的语言键值；字典按引用保存，读取时取其当时的内容
        /// </summary>
        public Dictionary<string, string> this[CultureInfo culture]
        {
            set => _languages[culture] = value;
        }

        public IEnumerable<Language> GetLanguages()
        {
            return _languages.Select(x => new Language(x.Key, new DictionaryReader(x.Value))).ToList();
        }

        private sealed class DictionaryReader : ILanguageReader
        {
            private readonly Dictionary<string, string> _dictionary;

            public DictionaryReader(Dictionary<string, string> dictionary) => _dictionary = dictionary;

            public Dictionary<string, string> Read(CultureInfo culture) => _dictionary;
        }
    }
}
