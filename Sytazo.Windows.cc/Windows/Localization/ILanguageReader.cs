using System.Collections.Generic;
using System.Globalization;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 读取一种语言的键值对
    /// </summary>
    public interface ILanguageReader
    {
        /// <summary>
        /// 读取指定区域的语言键值集合
        /// </summary>
        Dictionary<string, string> Read(CultureInfo culture);
    }
}
