using System.Collections.Generic;
using System.Globalization;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 一种区域的语言：区域与读取其键值的读取器
    /// </summary>
    public class Language
    {
        private readonly ILanguageReader _reader;

        public Language(CultureInfo culture, ILanguageReader reader)
        {
            Culture = culture;
            _reader = reader;
        }

        /// <summary>
        /// 获取此语言的区域
        /// </summary>
        public CultureInfo Culture { get; }

        internal Dictionary<string, string> Read() => _reader.Read(Culture);
    }
}
