/*
 * Lists the four selectable UI languages and maps a culture to one of them. GetLanguage walks from
 * the given culture up through its Parent chain and returns the first name it recognises. A chain
 * with no match falls back to zh-CHS.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 程序支持的界面语言与其设置
    /// </summary>
    public static class LangSettingHelper
    {
        /// <summary>
        /// 缺失时兜底的语言：简体中文
        /// </summary>
        public const string DefaultLanguage = "zh-CHS";

        /// <summary>
        /// 设置界面中可选的语言
        /// </summary>
        public static IReadOnlyList<LanguageSetting> LanguageSettings { get; } =
            new[] { DefaultLanguage, "zh-CHT", "en", "ar-SA" }.Select(language => new LanguageSetting(language)).ToList();

        /// <summary>
        /// 与系统界面语言对应的可选语言；没有对应的时为 <see cref="DefaultLanguage"/>
        /// </summary>
        public static string CurrentLanguage => GetLanguage(CultureInfo.CurrentUICulture);

        private static string GetLanguage(CultureInfo culture)
        {
            // The loop stops at the invariant culture, whose Parent is itself, so it cannot run
            // forever. For example, fr-FR goes to fr, then to invariant, and ends at zh-CHS.
            for (var c = culture; !Equals(c, CultureInfo.InvariantCulture); c = c.Parent)
            {
                switch (c.Name)
                {
                    // A specific name such as zh-SG matches here directly. A culture whose own
                    // name is unlisted still matches through its parent, if that parent is listed.
                    case "zh-Hans" or "zh-CN" or "zh-SG" or "zh-CHS":
                        return DefaultLanguage;
                    case "zh-Hant" or "zh-TW" or "zh-HK" or "zh-MO" or "zh-CHT":
                        return "zh-CHT";
                    case "en":
                        return "en";
                    // Every Arabic culture maps to ar-SA; for example, ar-EG matches through its
                    // parent ar.
                    case "ar":
                        return "ar-SA";
                }
            }

            return DefaultLanguage;
        }
    }

    /// <summary>
    /// 一种可选的界面语言
    /// </summary>
    public class LanguageSetting
    {
        public LanguageSetting(string language)
        {
            Language = language;
        }

        public string Language { get; }

        /// <summary>
        /// 设置界面中是否选中
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
