/*
 * Decides whether the BravalioResource web tool is offered and, when the server enables its
 * module, installs it from a bundled zip. After login, InitializeWhenUserLoginedAsync asks the
 * module provider for the flag, runs ConfigPlugin when it is set, and stores the flag in user
 * settings for IsEnable to read. ConfigPlugin adds the key to WebExtensions in the Extension
 * section and extracts the zip into WebTools\BravalioResource\current. When files were extracted,
 * it also notifies a client to sync and close its courseware. Startup initialization does nothing,
 * and shell mode skips login initialization.
 */
using Sytazo.Configurations;
using Sytazo.EasiNote;
using Sytazo.EasiNote.AppCenter;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.FeatureEntry.FeatureEntryControllers;

/// <summary>
/// 卓越资源配置入口
/// </summary>
class BravalioResourceFeatureEntryController : IPluginFeatureEntryController
{
    /// <summary>
    /// Serves both as the WebExtensions entry and as the folder name under WebTools.
    /// </summary>
    const string BravalioResourceKey = "BravalioResource";

    ILogger Logger { get; }

    public BravalioResourceFeatureEntryController(ILogger logger)
    {
        Logger = logger;
    }

    public Task InitializeWhenStartupAsync()
    {
        return Threading.CompletedTask.Value;
    }

    public async Task InitializeWhenUserLoginedAsync()
    {
        if (EN.CommandOptions.IsShell)
        {
            return;
        }

        // Any failure, including one from the module lookup, is logged and leaves the stored
        // setting unchanged.
        try
        {
            var isEnabled = await ModuleEntryCollectionProvider.FetchModuleEntryAsync("bravalioresource");
            Logger.Trace($"BravalioResource Module Enable: {isEnabled}");

            // 添加扩展功能并将插件相关文件（图片，脚本）释放到对应目录
            if (isEnabled)
            {
                await ConfigPlugin();
            }

            // 在设置界面显示按钮
            ((IAppConfigurator)EN.UserConfigs).Of<PluginToolFeatureEntryConfiguration>().IsBravalioResourceToolEnable = isEnabled;
        }
        catch (Exception e)
        {
            Logger.Error("获取卓越资源配置入口出错", e);
        }
    }

    public bool IsEnable()
    {
        // With no stored value, the entry counts as enabled.
        return ((IAppConfigurator)EN.UserConfigs).Of<PluginToolFeatureEntryConfiguration>().IsBravalioResourceToolEnable ?? true;
    }

    public bool IsMatch(string key)
    {
        // Any key containing "Debug" is rejected first, even if it also contains
        // "BravalioResourcePlugin".
        if (key.Contains("Debug"))
        {
            return false;
        }

        return key.Contains("BravalioResourcePlugin");
    }

    private async Task ConfigPlugin()
    {
        try
        {
            // 激活卓越资源插件
            EnablePlugin();

            // 释放卓越资源所需文件
            var isNeedUpdate = ReleaseBravalioPluginFile();

            // 更新之后，刷新课件，否则加载的不是最新的插件资源文件
            if (isNeedUpdate)
            {
                // A client is obtained from the client manager and sent "SyncCoursewareAndClose"
                // with IsCloseDirectly set.
                var clientInfo = await EasiNote.Business.DuplexInstance.Server.ClientManager.Instance.GetEmptyClientAsync();
                EasiNote.Business.DuplexInstance.Server.ServerProxy.Instance.Notify(clientInfo, "SyncCoursewareAndClose", new EasiNote.Business.DuplexInstance.TransferDataObject.ShellCoursewareSavingCloseDto()
                {
                    IsCloseDirectly = true,
                });
            }
        }
        catch (Exception exception)
        {
            Log.Error(exception);
        }
    }

    private void EnablePlugin()
    {
        var currentList = EN.AppConfigs.Of<TempExtensionConfigs>().WebExtensions.ToList();
        // This check is case-sensitive while the Union below ignores case, so a stored
        // "bravalioresource" is not re-added but still causes a config write.
        if (currentList.Contains(BravalioResourceKey)) return;
        // Union keeps the existing order and appends the key at the end; for example, [A] becomes
        // [A, BravalioResource].
        var newList = currentList.Union(new[] { BravalioResourceKey }, StringComparer.OrdinalIgnoreCase).ToList();
        EN.AppConfigs.Of<TempExtensionConfigs>().WebExtensions = newList;
    }

    private bool ReleaseBravalioPluginFile()
    {
        try
        {
            // The bundled package is looked up by a fixed file name in the application's
            // dependency folder; if it is absent, nothing is released and no refresh follows.
            var zipFilePath = Path.Combine(((IAppPath)EN.Path).AppdataDependencyFolder, "d0887c1b1f2642e8b4de9446e188a54a.zip");
            if (!File.Exists(zipFilePath))
            {
                Log.Warn($"Dependencies 目录中没有找到配置文件 d0887c1b1f2642e8b4de9446e188a54a.zip");
                return false;
            }

            var extensionFolder = Path.Combine(Path.Combine(((IAppPath)EN.Path).ApplicationDataFolder, "WebTools"),
                BravalioResourceKey,
                "current");
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(extensionFolder);

            var files = Directory.GetFiles(extensionFolder);
            // Three or more files in current are taken as an earlier release, so extraction is
            // skipped and no refresh is triggered.
            if (files.Length >= 3)
            {
                return false;
            }

            // Existing files are always overwritten.
            ZipHelper.ExtractZip(zipFilePath, extensionFolder, ZipOverwrite.Always, "");
            return true;
        }
        catch (Exception exception)
        {
            // Errors are logged and reported as false, so ConfigPlugin does not refresh the
            // courseware.
            Log.Error(exception);
            return false;
        }
    }

    /// <summary>
    /// 临时增加的插件配置
    /// </summary>
    private class TempExtensionConfigs : Configuration
    {
        public TempExtensionConfigs() : base("Extension") { }

        public IEnumerable<string> WebExtensions
        {
            // The list is stored as one newline-separated string; "A\r\nB\n" reads back as [A, B],
            // with empty lines and carriage returns dropped.
            get => StringToList(GetString(nameof(WebExtensions)));
            set => SetValue(ListToString(value), nameof(WebExtensions));
        }

        private static IEnumerable<string> StringToList(string value)
        {
            return value.Split('\n').Where(temp => !string.IsNullOrEmpty(temp)).Select(temp => temp.Replace("\r", "")).Where(temp => !string.IsNullOrEmpty(temp));
        }

        private static string ListToString(IEnumerable<string> list)
        {
            // Writing joins with a bare \n, so a value read with CRLF is saved back without the
            // CR.
            return string.Join("\n", list);
        }

    }
}
