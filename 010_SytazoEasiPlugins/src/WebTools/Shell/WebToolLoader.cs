/*
 * Loads the web plugins listed in the extension configuration and turns each into toolbar entries.
 * Run first opens the manifest of each listed plugin. ReadWebTool then builds head and display
 * toolbar items and their texts, registers them with the UI item manager and returns the keys to
 * keep; any configured key missing from that list is dropped from the configuration. Texts go into
 * one dictionary that is added as a language source on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Composition;
using Sytazo.Configurations;
using Sytazo.EasiNote;
using Sytazo.EasiNote.AppCenterCore.ManagedTools;
using Sytazo.EasiNote.Customs.FeatureControllers;
using static Sytazo.EasiNote.EN;
using Path = System.IO.Path;
using Sytazo.EasiNote.IPCLinks;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.Windows.Localization;
using static dotnetCampus.EasiPlugins.SafeEN;
using Rennorex.Logging;
using Config = dotnetCampus.EasiPlugins.SafeEN.Config;

namespace Sytazo.EasiPlugins.WebTools.Shell;

class WebToolLoader
{
    public WebToolLoader(ILogger logger, DirectoryInfo workingDirectory, ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));
    }

    public async Task Run()
    {
        // 设置日志，能让 Web 插件打日志
        WebApis.WebLogger.Current = _logger;

        _logger.Trace("[Start] 寻找 Web 插件");
        var tools = await LoadWebTools();
        _logger.Trace($"[End] 寻找 Web 插件，发现了 {tools.Count} 个。");

        _logger.Trace("[Start] 加载插件");
        var existExtensions = await ReadWebTool(tools);
        _logger.Trace("[End] 加载插件");

        // Compares by extension key. For example, if keys a and b are configured and only a comes
        // back, b is listed here and the configuration is rewritten.
        var notExistTool = tools.Where(t => !existExtensions.Contains(t.ExtensionKey)).Select(t => t.LocalLocation).ToList();
        if (notExistTool.Count > 0)
        {
            _logger.Message("清除不存在的插件记录\r\n" + string.Join("\r\n", notExistTool));

            // 将所有无法载入的 Web 插件标记为不存在
            _configs.WebExtensions = existExtensions;
        }
    }

    private async Task<IReadOnlyList<WebExtensionConfigurationWrapper>> LoadWebTools()
    {
        var result = new List<WebExtensionConfigurationWrapper>();

        foreach (string extension in _configs.WebExtensions)
        {
            // Each plugin's manifest is read from the current subfolder under its configured key.
            string workFolder = Path.Combine(_workingDirectory.FullName, extension, "current");
            var configurator = await Config.FromFileWithReload(Path.Combine(workFolder, "manifest.config"));
            var configuration = new WebExtensionConfigurationWrapper(configurator, workFolder, extension);
            result.Add(configuration);
        }

        return result;
    }

    private class WebExtensionConfigurationWrapper
    {
        public IAppConfigurator AppConfigurator { get; }

        public string ExtensionFolder { get; }

        public string ExtensionKey { get; }

        /// <summary>
        /// Label for log lines, in the form key(folder).
        /// </summary>
        public string LocalLocation => ExtensionKey + "(" + ExtensionFolder + ")";

        public WebExtensionConfigurationWrapper(IAppConfigurator appConfigurator, string extensionFolder, string extensionKey)
        {
            AppConfigurator = appConfigurator;
            ExtensionFolder = extensionFolder;
            ExtensionKey = extensionKey;
        }
    }

    /// <summary>
    /// Returns the keys to keep: every tool with a non-blank id, plus blank-id tools whose folder
    /// still exists. Tools that fail the availability check or yield no toolbar item are still
    /// kept.
    /// </summary>
    private async Task<IList<string>> ReadWebTool(IReadOnlyList<WebExtensionConfigurationWrapper> tools)
    {
        var language = new Dictionary<string, string>(StringComparer.Ordinal);
        var collectedItems = new List<(EasiNote.UIItem item, UIItemAttribute attribute)>();
        var existExtensions = new List<string>();

        foreach (var tool in tools)
        {
            var webTool = tool.AppConfigurator.Of<WebTool>();
            var id = webTool.Id;
            if (string.IsNullOrWhiteSpace(id))
            {
                // 一般是用户误删了
                if (Directory.Exists(tool.ExtensionFolder))
                {
                    // 不记录在这，就会在下一次启动的时候移除记录
                    existExtensions.Add(tool.ExtensionKey);
                    _logger.Warning("插件的 Id 为 null，无法加载。" + tool.ExtensionFolder);
                }
                else
                {
                    _logger.Warning("插件的 Id 为 null，无法加载。目录不存在。" + tool.ExtensionFolder);
                }

                continue;
            }

            // The key is recorded before the availability check, so an unavailable tool stays in
            // the configuration and is read again on the next run.
            existExtensions.Add(tool.ExtensionKey);

            // The install folder is built from the manifest id, not the configured key, and serves
            // both the availability check and the toolbar loaders.
            var toolExtractFolder = new DirectoryInfo(Path.Combine(_workingDirectory.FullName, id, "current"));
            string availableFailedReason = null;
            var checkAvailable = ManagedToolsFactory.Instance.AvailableProvider.CheckAvailableByInstallFolder(
                toolExtractFolder.FullName, ref availableFailedReason);
            if (checkAvailable == false)
            {
                _logger.Message($"[ManagedTool] 插件 {id} 不可用. {availableFailedReason}");
                continue;
            }

            _logger.Trace($"[Start] 识别插件 {id} 的种类……");

            // One tool may yield both a head entry and a display entry; each step checks its own
            // feature switch.
            await Compose_HeadToolBar_Tool();

            await Compose_DisplayToolBar_Tool();

            _logger.Trace($"[End] 识别插件 {id} 的种类完成。");
            // This continue ends the loop body. The local functions below run only through the two
            // awaited calls above, and they capture this iteration's tool, id and folder.
            continue;

            // 向顶部功能区添加入口
            async Task Compose_HeadToolBar_Tool()
            {
                if (FeatureEntryControllerFactory.HeadToolBarItemEntryController.IsShowWebTools == false)
                {
                    return;
                }

                var headToolBarTuple = await HeadToolBarLoader.TryLoad(toolExtractFolder, tool.AppConfigurator, _logger);
                if (headToolBarTuple != null)
                {
                    _logger.Message($"[{id}] 发现备课工具");
                    var (item, headToolBar, attribute) = headToolBarTuple;
                    collectedItems.Add((item, attribute));
                    // Texts go into the shared dictionary, so a later tool with the same key
                    // overwrites an earlier tool's text.
                    AppendHeadToolBarLanguage(item, headToolBar, language);
                    AppConfigs.Of<ToolEntryTipsConfiguration>().AddToHeadToolBar(id);
                }
            }

            // 向右侧功能区添加入口
            async Task Compose_DisplayToolBar_Tool()
            {
                if (FeatureEntryControllerFactory.DisplayToolBarItemEntryController.IsShowWebTools == false)
                {
                    return;
                }

                var displayToolBarTuple = await DisplayToolBarLoader.TryLoad(toolExtractFolder, tool.AppConfigurator, _logger);
                if (displayToolBarTuple != null)
                {
                    _logger.Message($"[{id}] 发现授课工具");
                    var (item, displayToolBar, attribute) = displayToolBarTuple;
                    collectedItems.Add((item, attribute));
                    AppendDisplayToolBarLanguage(item, displayToolBar, language);
                }
            }
        }

        _logger.Trace("添加语言项。");
        // The language source is queued on the UI thread and not awaited, so the method goes on
        // before the texts are registered.
        Application.Current.Dispatcher.InvokeAsync(() =>
        {
            Lang.Sources.Add(new Windows.Localization.DictionaryLanguageSource
            {
                [Lang.Current] = language,
            });
        });

        _logger.Message($"导出所有已发现的 UI 入口，总计 {collectedItems.Count} 个。");
        if (collectedItems.Count > 0)
        {
            foreach (var collectedItem in collectedItems)
            {
                // 由于 GetItems() 方法是在用户调用时才会执行的，所以可以在这里修改主界面的组件。
                // 这些绑定主要由 UIItemManager 托管
                Container.Current.Get<IUIItemManager>().Append(_ => collectedItem.item, collectedItem.attribute);
            }

            // The settings sync runs in the background and is not awaited, so an exception there
            // is not observed here.
            _ = Task.Run(async () =>
            {
                var uiItemSettingProvider = await Container.Current.GetAsync<IUIItemSettingProvider>();
                uiItemSettingProvider.SyncEditSetting();
                uiItemSettingProvider.SyncDisplaySetting();
            });
        }

        return existExtensions;
    }

    /// <summary>
    /// Maps the UI item key and the tool key, bare and with the head toolbar prefix, to the tool
    /// name. For item key A and tool key B this writes A, B, Lang.HeadToolBar.A and
    /// Lang.HeadToolBar.B, plus the insert tooltip title and text under B.
    /// </summary>
    private static void AppendHeadToolBarLanguage(UIItem item, ExtensionUIItem tool, Dictionary<string, string> language)
    {
        // 替换顶部功能区的文本
        language[item.Key] = tool.Name;
        language[tool.Key] = tool.Name;
        language["Lang.HeadToolBar." + item.Key] = tool.Name;
        language["Lang.HeadToolBar." + tool.Key] = tool.Name;

        // 替换插入面板入口的文本
        language["Lang.ToolTip.Insert." + tool.Key + ".Title"] = tool.ToolTipTitle;
        language["Lang.ToolTip.Insert." + tool.Key + ".Text"] = tool.ToolTipDescription;
    }

    private static void AppendDisplayToolBarLanguage(UIItem item, ExtensionUIItem tool, Dictionary<string, string> language)
    {
        // 替换右侧功能区的文本
        language["Lang.DisplayToolBar." + item.Key] = tool.Name;
        language["Lang.DisplayToolBar." + tool.Key] = tool.Name;

        // A group text is added only when no language source has one yet, and it uses the group
        // name itself as the display text.
        if (!Lang.TryGet("Lang.EasiNoteUI." + tool.Group, out _))
        {
            // 如果没有分组，则添加分组
            language["Lang.EasiNoteUI." + tool.Group] = tool.Group;
        }
    }

    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly ExtensionConfiguration _configs;

    /// <summary>
    /// Calls to this method are omitted unless DEBUG_AUTO_TEST is defined. When it does run, it
    /// breaks into an attached debugger or asks to launch one.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_AUTO_TEST")]
    private void ViewTool(object tool)
    {
        if (Debugger.IsAttached)
        {
            Debugger.Break();
        }
        else
        {
            Debugger.Launch();
        }
    }
}
