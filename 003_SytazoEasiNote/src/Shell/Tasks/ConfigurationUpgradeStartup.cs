/*
 * Migrates settings from the legacy AppConfig.ini in the data folder into the newer configuration
 * stores, once per rule set. RunAsync picks the rule lists whose completion flag is still false,
 * gives each app-level rule the startup context's repository, and hands the list to
 * UpgradeConfigurations. UpgradeConfigurations parses each key=value line and passes it to the
 * first rule whose Match accepts the key. App-level rules write a fixed value to the shared
 * repository, while user-level rules take a user id from the key and write into that user's own
 * repository. Errors from single lines are collected and only logged after both flags are set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.Diagnostics.Annotations;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks;

/// <summary>
/// 配置升级任务
/// </summary>
[StartupTask(CriticalLevel = StartupCriticalLevel.Exception,
    BeforeTasks = "StartupCompleted",
    AfterTasks = "MainWindow")]
internal class ConfigurationUpgradeStartup : StartupTask
{
    /// <summary>
    /// Path of the legacy file, set at the start of RunAsync and read by UpgradeConfigurations, so
    /// it must be assigned before that method runs.
    /// </summary>
    private string? _oldConfigFile;

    protected override async Task RunAsync(IStartupContext context)
    {
        _oldConfigFile = Path.Combine(EN.Path.DataFolder, "AppConfig.ini");
        // With no legacy file there is nothing to migrate, and the flags are left untouched.
        if (!File.Exists(_oldConfigFile))
        {
            return;
        }

        var c = context.Configs.Of<ConfigsConfiguration>();
        // The work is skipped only when both rule sets were applied on an earlier start; if just
        // one flag is set, only the other list runs below.
        if (c is { IsUpgraded: true, IsUpgradedV2: true })
        {
            return;
        }

        var exceptions = new List<Exception>();

        // The cast means this task only works with a StartupContext; any other IStartupContext
        // throws InvalidCastException here.
        var repo = ((StartupContext)context).Configuration;

        var list = new List<UpgradingData>();
        if (!c.IsUpgraded)
        {
            // The rule-list properties build new instances on every access, so the Repo assigned
            // below lands on exactly the objects held in list.
            list.AddRange(UpgradingDataList);
        }

        if (!c.IsUpgradedV2)
        {
            list.AddRange(UpgradingDataListV2);
        }

        // Only app-level rules use Repo; user-level rules look up a repository per user id.
        foreach (var item in list.OfType<AppToAppUpgradingData>())
        {
            item.Repo = repo;
        }

        // 迁移配置
        try
        {
            // Exceptions that escape the per-line handling, such as a failed file read, are caught
            // here so the flags below are still set.
            await UpgradeConfigurations(list, exceptions).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            exceptions.Add(e);
        }

        // Flags are set even when some entries failed, so failed entries are not retried on the
        // next start; the legacy file itself stays in place.
        context.Configs.Of<ConfigsConfiguration>().IsUpgraded = true;
        context.Configs.Of<ConfigsConfiguration>().IsUpgradedV2 = true;

        foreach (var exception in exceptions)
        {
            IO.Log.Error(exception);
        }
    }

    /// <summary>
    /// 升级 Key
    /// </summary>
    /// <param name="list">升级规则</param>
    /// <param name="exceptions">外部传递下来本方法收集的异常信息</param>
    private async Task UpgradeConfigurations(List<UpgradingData> list,
        ICollection<Exception> exceptions)
    {
        // Reads the whole file at once; a read failure propagates to the catch in RunAsync.
        var oldConfigs = File.ReadAllLines(_oldConfigFile!);

        // Lines without '=' are skipped. The key is the text before the first '=' and the value
        // the text up to the next one, so "A=b=c" gives key "A" and value "b". List.Find takes the
        // first rule in list order that matches, so app rules, added first, win over user rules,
        // and keys with no rule are ignored.
        foreach (var (key, value, data) in oldConfigs
                     .Select(line => new
                     {
                         Line = line,
                         keyValue = line.Split('=')
                     })
                     .Where(c => c.keyValue.Length > 1)
                     .Select(c => new
                     {
                         c,
                         key = c.keyValue[0]
                     })
                     .Select(c => new
                     {
                         c,
                         value = c.c.keyValue[1]
                     })
                     .Select(c => new
                     {
                         c,
                         data = list.Find(x => x.Match(c.c.key))
                     })
                     .Where(c => c.data != null)
                     .Select(c => (key: c.c.c.key, value: c.c.value, data: c.data))
                )
        {
            // Entries are upgraded one at a time; a failing entry is recorded and the remaining
            // ones still run.
            try
            {
                await data!.UpgradeTo(key!, value).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                exceptions.Add(e);
            }
        }
    }

    /// <summary>
    /// 需要进行的升级规则
    /// </summary>
    private List<UpgradingData> UpgradingDataList => new List<UpgradingData>
    {
        new AppToAppUpgradingData("NeedShowImportPPTWarning", "Conditional.ShowImportPPTWarning", 1),
        new AppToAppUpgradingData("SyncSubjectToolFailed", "Conditional.SyncSubjectToolFailed", 1),
        new AppToAppUpgradingData("GeometryGuideTip", "Conditional.GeometryGuideTip", 1),
        new AppToAppUpgradingData("GeometryPaintTip", "Conditional.GeometryPaintTip", 1),
        new AppToAppUpgradingData("MindShowByNode", "Conditional.MindShowByNode", 1),
        new AppToAppUpgradingData("MediaPlaySetting", "Conditional.MediaPlaySetting", 1),
        new AppToAppUpgradingData("FreeLineTip", "Conditional.FreeLineTip", 1),
        new AppToAppUpgradingData("BezierLineTip", "Conditional.BezierLineTip", 1),
        new AppToAppUpgradingData("PictureMatting", "Conditional.PictureMatting", 1),
        new AppToAppUpgradingData("CanOtherChartEntriesShow", "Conditional.CanOtherChartEntriesShow", 1),
        new AppToAppUpgradingData("MagicMove", "Conditional.MagicMove", 1),
        new AppToAppUpgradingData("IsFirstShowWelcome", "Conditional.ShowWelcome", 1),
        new AppToAppUpgradingData("CanSymmetryMindTreeShow", "Conditional.CanSymmetryMindTreeShow", 1),
        new AppToAppUpgradingData("NewLineTipsShowed", "Conditional.ShowNewLineTips", 1),
        new AppToAppUpgradingData("IsFirstInsertingWorks", "Conditional.InsertWorks", 1),
        new AppToAppUpgradingData("EditingInsertEasiClassTestCard", "Conditional.EditingInsertEasiClassTestCard", 1),

        new AppToUserUpgradingData("(?<id>.+)IsLocalOldUser", "UserCache.IsLocalOldUser", value => value),
        new AppToUserUpgradingData("NoviceGuide_(?<id>.+)", "Conditional.NoviceGuide", 1),
        new AppToUserUpgradingData("(?<id>.+)IsFirstActivityNovice(?<type>\\w+)", "Conditional.ActivityNovice.{type}", 1),
        new AppToUserUpgradingData("(?<id>.+)ActivityToolTipShowTimes", "Conditional.ShowActivityToolTip", value => value),
        new AppToUserUpgradingData("(?<id>.+)ShowClassifyActivityFightingModeTip", "Conditional.ShowClassifyActivityFightingModeTip", 1),
        new AppToUserUpgradingData("(?<id>.+)IsFirstShowSaveActivity", "Conditional.ShowSaveActivity", 1),
        new AppToUserUpgradingData("IsFirstInsertHanzi(?<id>.+)", "Conditional.InsertHanzi", 1),
        new AppToUserUpgradingData("(?<id>.+)IsFirstShowSaveShape", "Conditional.ShowSaveShape", 1),
        new AppToUserUpgradingData("IsFirstShowTimeCapsuleUsageNotice(?<id>.+)", "Conditional.ShowTimeCapsuleUsageNotice", 1),
        new AppToUserUpgradingData("ShowPhoneBindingDialog(?<id>.+)", "Conditional.ShowPhoneBindingDialog", 1),
        new AppToUserUpgradingData("MoreThanHalfSpace(?<id>.+)", "Conditional.MoreThanHalfSpace", 1),
        new AppToUserUpgradingData("NotEnoughSpace(?<id>.+)", "Conditional.NotEnoughSpace", 1),
        new AppToUserUpgradingData("IsFirstInsertEasiClassTestCard(?<id>.+)", "Conditional.InsertEasiClassTestCard", 1)
    };

    /// <summary>
    /// Second rule set, guarded by IsUpgradedV2, so it still runs on installs that already applied
    /// the first set.
    /// </summary>
    private List<UpgradingData> UpgradingDataListV2 => new List<UpgradingData>
    {
        new AppToUserUpgradingData("OperationActivityData(?<id>.+)", "Conditional.OperationActivityData", 1)
    };


    /// <summary>
    /// 配置升级已经完成
    /// </summary>
    private class ConfigsConfiguration : Configuration
    {
        public bool IsUpgraded
        {
            // A flag that was never written reads as false, so a first run applies every rule.
            get => GetBoolean() ?? false;
            set => SetValue(value);
        }

        public bool IsUpgradedV2
        {
            get => GetBoolean() ?? false;
            set => SetValue(value);
        }
    }

    /// <summary>
    /// Key 转换数据
    /// </summary>
    private abstract class UpgradingData
    {
        /// <summary>
        /// Match selects the rule for a key; UpgradeTo is only called with keys that Match
        /// accepted.
        /// </summary>
        public abstract bool Match(string key);

        public abstract Task UpgradeTo(string key, string value);
    }

    /// <summary>
    /// 升级 App 配置
    /// </summary>
    private sealed class AppToAppUpgradingData : UpgradingData
    {
        private readonly string _oldKey;
        private readonly string _newKey;

        private readonly Func<string?, string?> _upgradeValue;

        public AppToAppUpgradingData(string oldKey, string newKey, int upgradedValue)
        {
            _oldKey = oldKey;
            _newKey = newKey;
            // The old value is ignored: a matched key always writes the constant, e.g. 1 becomes
            // "1" regardless of culture.
            _upgradeValue = _ => upgradedValue.ToString(CultureInfo.InvariantCulture);
        }

        public FileConfigurationRepo? Repo { get; set; }

        /// <summary>
        /// Whole-key, case-sensitive comparison, unlike the regex search used by the user rules.
        /// </summary>
        public override bool Match(string key) => _oldKey.Equals(key, StringComparison.InvariantCulture);

        public override async Task UpgradeTo(string key, string? value)
        {
            var repo = Repo;
            // Without a repository the rule does nothing; RunAsync assigns Repo before any upgrade
            // runs.
            if (repo != null)
            {
                await repo.WriteAsync(_newKey, _upgradeValue(value));
            }
        }
    }

    /// <summary>
    /// 升级用户配置
    /// </summary>
    private sealed class AppToUserUpgradingData : UpgradingData
    {
        private readonly Regex _regex;
        private readonly string _key;

        private readonly Func<string?, string?> _upgradeValue;

        public AppToUserUpgradingData([RegexPattern] string oldKey, string newKey, int upgradedValue)
        {
            // Patterns are not anchored, so IsMatch finds them anywhere inside the key.
            _regex = new Regex(oldKey);
            _key = newKey;
            _upgradeValue = _ => upgradedValue.ToString(CultureInfo.InvariantCulture);
        }

        public AppToUserUpgradingData([RegexPattern] string oldKey, string newKey, Func<string?, string?> upgradeValue)
        {
            _regex = new Regex(oldKey);
            _key = newKey;
            // Used by rules that carry the old value across unchanged, such as a tooltip show
            // count.
            _upgradeValue = upgradeValue;
        }

        public override bool Match(string key) => _regex.IsMatch(key);

        public override async Task UpgradeTo(string key, string? value)
        {
            var match = _regex.Match(key);
            if (match.Success)
            {
                // For example, key "u1IsFirstActivityNoviceQuiz" against
                // "(?<id>.+)IsFirstActivityNovice(?<type>\w+)" gives id "u1" and type "Quiz", so
                // the new key becomes "Conditional.ActivityNovice.Quiz"; keys without "{type}" are
                // left as they are.
                var userId = match.Groups["id"].Value;
                var repo = GetRepo(userId);
                var typeGroup = match.Groups["type"]?.Value;
                var regularKey = typeGroup == null ? _key : _key.Replace("{type}", typeGroup);
                if (repo != null)
                {
                    // 切换线程，否则可能会引起主线程死锁（假如有人调用 ConfigureAwait(false)）
                    var v = await repo.TryReadAsync(regularKey, "").ConfigureAwait(false);
                    // Only an empty slot is filled, so a value already in the user's store is
                    // never overwritten by the legacy one.
                    if (string.IsNullOrEmpty(v))
                    {
                        await repo.WriteAsync(regularKey, _upgradeValue(value));
                    }
                }
            }
        }

        /// <summary>
        /// Holds one repository per user id, null results included, so each user folder is checked
        /// only once; it is static and filled by the sequential awaits of UpgradeConfigurations.
        /// </summary>
        private static readonly Dictionary<string, FileConfigurationRepo?> RepoCache = new();

        /// <summary>
        /// 获取文件配置仓库
        /// </summary>
        private static FileConfigurationRepo? GetRepo(string userId)
        {
            if (!RepoCache.TryGetValue(userId, out var repo))
            {
                var userFile = Path.Combine(EN.Path.DataFolder, userId, "User.ini");
                var realFile = Path.Combine(EN.Path.DataFolder, userId, "Configs.fkv");
                // The existence of User.ini decides whether the user is known, but the repository
                // is opened on Configs.fkv in the same folder; without User.ini that user's keys
                // are skipped.
                repo = File.Exists(userFile)
                    ? ConfigurationFactory.FromFile(realFile)
                    : null;

                RepoCache.Add(userId, repo);
            }

            return repo;
        }
    }
}
