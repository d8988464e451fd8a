/*
 * Sets up localization between configuration and CoreUI. It adds the built-in YAML resources plus
 * fallback strings for zh-CHS, zh-CHT and en, then sets Lang.Default and Lang.Current. The current
 * language starts from LangSettingHelper. It is overridden by a command-line language or, when
 * none is given, by the "Culture.CurrentLanguage" config value, in either case only if
 * Lang.Languages contains that culture. Finally it marks the matching language setting as selected
 * and installs the missing-key handlers.
 */
using Sytazo.Configurations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Localizations;
using Sytazo.Windows.Localization;

namespace Sytazo.EasiNote.Tasks;

[StartupTask(Categories = StartupCategory.UI,
    AfterTasks = nameof(StartupTaskInfo.ConfigurationStartup),
    BeforeTasks = nameof(StartupTaskInfo.CoreUI),
    CriticalLevel = StartupCriticalLevel.High)]
internal sealed class CultureStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        //应用自带的本地化资源
        Lang.Sources.Add(new YamlCSharpLangSource());

        //添加默认语言 用于缺失的兜底
        Lang.Sources.Add(new DictionaryLanguageSource
        {
            [new CultureInfo("zh-CHS")] = ZhChsLang,
            [new CultureInfo("zh-CHT")] = ZhChtLang,
            [new CultureInfo("en")] = EnUsLang
        });

        // This value is read once, before any override, and the selected setting below is matched
        // against it rather than the final Lang.Current.
        var currentLanguage = LangSettingHelper.CurrentLanguage;

        // Default语言默认为简体中文
        Lang.Default = new CultureInfo(LangSettingHelper.DefaultLanguage);
        Lang.Current = new CultureInfo(currentLanguage);

        // The "Localizations" folder beside the executable is added only when the command option
        // asks for it; a missing folder is skipped silently.
        if (EN.CommandOptions.LoadCustomLanguageFile)
        {
            var localizationFolder = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Localizations");
            if (Directory.Exists(localizationFolder))
            {
                Lang.Sources.Add(new YamlLanguageSource(localizationFolder));
            }
        }

        // A given command-line language blocks the config value. If that language is not
        // available, Lang.Current keeps the helper value.
        if (!string.IsNullOrWhiteSpace(EN.CommandOptions.Language))
        {
            // Uses ordinal, case-sensitive == on culture names, so "zh-chs" would not match
            // "zh-CHS".
            if (Lang.Languages.Any(x => x.Culture.Name == EN.CommandOptions.Language))
            {
                // 如果有指定启动语言 则使用启动语言
                Lang.Current = new CultureInfo(EN.CommandOptions.Language);
            }
        }
        else if (context.Configs.Default["Culture.CurrentLanguage"] is { } configCulture &&
                 Lang.Languages.Any(x => x.Culture.Name == configCulture))
        {
            //存在设置的情况使用配置值
            Lang.Current = new CultureInfo(configCulture);
        }

        var selectedSetting = LangSettingHelper.LanguageSettings
            .FirstOrDefault(item => item.Language.Equals(currentLanguage));
        if (selectedSetting != null)
        {
            selectedSetting.IsSelected = true;
        }

        HandleCultureError();
        Lang.SetMustAddLanguagesInMainUIThread();
        return CompletedTask;
    }

    /// <summary>
    /// Four app strings per culture, served through the DictionaryLanguageSource as the last resort
    /// for missing keys.
    /// </summary>
    static readonly Dictionary<string, string> ZhChsLang = new()
    {
        { "Lang.App.Title", "EasiNote" },
        { "Lang.App.Company", "示例电子科技有限公司" },
        { "Lang.App.Copyright", "© 2011-2026 示例电子科技有限公司。保留所有权利。" },
        { "Lang.App.DllException", "程序文件缺失或错误，请至官网重新下载安装\r\nhttps://easinote.example/" }
    };

    static readonly Dictionary<string, string> ZhChtLang = new()
    {
        { "Lang.App.Title", "EasiNote" },
        { "Lang.App.Company", "示例電子科技有限公司" },
        { "Lang.App.Copyright", "© 2011-2026 示例電子科技有限公司。保留所有權利。" },
        { "Lang.App.DllException", "程式檔缺失或錯誤，請至官網重新下載安裝\r\nhttps://easinote.example/" }
    };

    static readonly Dictionary<string, string> EnUsLang = new()
    {
        {"Lang.App.Title", "EasiNote"},
        {"Lang.App.Company", "Example Electronics Co."},
        {"Lang.App.Copyright", "Copyright © 2011-2026 Example Electronics Co.,Ltd, All Rights Reserved."},
        {"Lang.App.DllException", "Program files are missing or incorrect, please go to the official website to download and install again\r\nhttps://easinote.example/"}
    };

    [DebuggerStepThrough]
    static void HandleCultureError()
    {
        Lang.CurrentLanguageKeyNotFound += (sender, args) => null;
        // A key missing from the current language yields null. A key missing from the default
        // language shows its last dotted segment instead.
        Lang.DefaultLanguageKeyNotFound += (sender, args) => GetLangValuePart(args.Key);
    }

    static string GetLangValuePart(string key)
    {
        // "Lang.App.Title" gives "Title", while an empty key or one made only of dots gives "".
        return key.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? "";
    }
}
