using System.Collections.Generic;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 语言集合的来源，例如一个语言文件夹或一组内置字典
    /// </summary>
    public interface ILanguageSource
    {
        /// <summary>
        /// 获取此来源提供的全部语言；同一区域可以出现多次，按顺序合并
        /// </summary>
        IEnumerable<Language> GetLanguages();
    }
}
