/*
 * Brings the extensions working directory into a standard layout, runs over-the-air updates for
 * the extensions found there, then points the configured extension entry paths at each extension's
 * current folder. RunAsync keeps that order. The formatter runs first and its list of changed
 * folders is logged. The OTA manager then returns per-extension results, and those results decide
 * which configured paths UpdateExtensionEntriesAsync rewrites. The shared ExtensionConfiguration
 * supplies the Extension paths and gets a new list only when an entry changed.
 */
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.EasiPlugins.ExtensionService.Models;
using Sytazo.EasiPlugins.ExtensionService.Utils;
using Sytazo.EasiPlugins.Models;
using Newtonsoft.Json;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiPlugins.ExtensionService.Management;

internal class ExtensionManager
{
    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly Sytazo.EasiPlugins.Models.ExtensionConfiguration _configs;

    /// <summary>
    /// Each dependency is required; a null argument throws ArgumentNullException before any work
    /// starts.
    /// </summary>
    public ExtensionManager(ILogger logger, DirectoryInfo workingDirectory, Sytazo.EasiPlugins.Models.ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));
    }

    internal async Task RunAsync()
    {
        // 1. 格式化文件夹结构到标准结构
        if (!Directory.Exists(_workingDirectory.FullName))
        {
            _logger.Message("创建 Extensions 文件夹：" + _workingDirectory.FullName);
            _workingDirectory.Create();
        }

        _logger.Trace("[Start] 格式化插件文件夹");
        // The returned folder names feed only the log summary below; an empty list produces the
        // message that nothing needed formatting.
        var fileList = await new ExtensionDirectoryFormatter(_logger, _workingDirectory).FormatAllDirectoriesAsync().ConfigureAwait(false);
        _logger.Trace("[End] 格式化插件文件夹");

        _logger.Message(GenerateFormatSummary(fileList));

        // 2. 把文件夹结构格式化为标准结构之后，开始检测各插件是否有更新。
        _logger.Trace("[Start] OTA");
        // A new ExtensionOtaManager is built for each run, so its record of ids already handled
        // lasts only for this call.
        var otaResults = await new ExtensionOtaManager(_logger, _workingDirectory, _configs).StartOtaAsync().ConfigureAwait(false);
        _logger.Trace("[End] OTA");

        // 汇报 OTA 结果
        if (otaResults.Count <= 0)
        {
            _logger.Message("OTA 全部完成，没有任何插件被更新。");
        }
        else
        {
            // Columns are keyed by OtaResult property names, and nullable fields print as the
            // literal text null.
            MarkdownLogFormatter.MessageTable(_logger, "OTA 全部完成，摘要如下：", otaResults, new Dictionary<string, Func<OtaResult, string>>(StringComparer.Ordinal)
            {
                [nameof(OtaResult.ExtensionId)] = x => x.ExtensionId,
                [nameof(OtaResult.CurrentVersion)] = x => x.CurrentVersion ?? "null",
                [nameof(OtaResult.LatestVersion)] = x => x.LatestVersion ?? "null",
                [nameof(OtaResult.NeedUpdate)] = x => x.NeedUpdate?.ToString() ?? "null",
                [nameof(OtaResult.IsSuccess)] = x => x.IsSuccess?.ToString() ?? "null",
            });
        }

        // 3. 配置文件解析
        _logger.Trace("[Start] 更新插件入口");
        // Runs last because it reads the IsSuccess flags from this run's OTA results.
        await UpdateExtensionEntriesAsync(otaResults);
        _logger.Trace("[End] 更新插件入口");
    }

    private string GenerateFormatSummary(IReadOnlyList<string> upgradedList)
    {
        if (upgradedList is { Count: 0 })
        {
            return "文件夹结构格式化已全部完成，没有任何插件文件夹需要被格式化。";
        }

        return "文件夹结构格式化已全部完成，摘要如下：\r\n" + string.Join("\r\n* ", upgradedList);
    }

    /// <summary>
    /// Walks every configured entry path and takes the extension root from the path's first segment
    /// under the working directory. It then reads NetEntryPoint from root\current\manifest.coin and
    /// compares the resulting path with the configured one. An entry is rewritten when its
    /// extension updated successfully this run, or when its path sits inside the root but not at
    /// the current entry. Paths outside the root stay as configured, and so do entries whose
    /// current entry file does not exist.
    /// </summary>
    private async Task UpdateExtensionEntriesAsync(IReadOnlyList<OtaResult> updatedList)
    {
        // 看看哪些插件是被全部更新了的，这些插件应该被记录下来。
        var successIds = updatedList.Where(x => x.IsSuccess is true).Select(x => x.ExtensionId).ToList();

        var hasNetChanged = false;
        // Works on a copy so entries can be replaced by index during the loop; the copy is written
        // back only at the end.
        var extensions = _configs.Extension.ToList();

        for (var i = 0; i < extensions.Count; i++)
        {
            var extension = extensions[i];

            var id = GetIdFromConfiguredExtensionPath(extension);
            var rootDirPath = Path.Combine(_workingDirectory.FullName, id);

            // 1. 读取配置，解析出 current 路径
            var manifestPath = Path.Combine(rootDirPath, "current", "manifest.coin");
            var repo = ConfigurationFactory.FromFile(manifestPath);
            await repo.ReloadExternalChangesAsync();
            // Example: root C:\Ext\Foo and NetEntryPoint Foo.dll give newPath
            // C:\Ext\Foo\current\Foo.dll.
            var entryPoint = DefaultConfiguration.FromFile(manifestPath)["NetEntryPoint"];
            var newPath = Path.Combine(rootDirPath, "current", entryPoint);

            // GetFullPath resolves a relative configured path against the process current
            // directory; the equality checks below are exact, case-sensitive string comparisons.
            var configuredFullPath = Path.GetFullPath(extension);
            // When the current entry file is missing, the entry is left unchanged and no log line
            // is written for it.
            if (File.Exists(newPath))
            {
                if (successIds.Contains(id))
                {
                    // 曾经 OTA 过的，而且这一次明确地是更新了的
                    if (configuredFullPath == newPath)
                    {
                        _logger.Trace($"插件 {id} 已更新，入口不变：{newPath}");
                    }
                    else
                    {
                        _logger.Message($"插件 {id} 已更新，于是修改其入口：从 {configuredFullPath} 到 {newPath}");
                        extensions[i] = newPath;
                        hasNetChanged = true;
                    }
                }
                else
                {
                    if (!File.Exists(newPath))
                    {
                        if (File.Exists(configuredFullPath))
                        {
                            _logger.Trace($"发现没有被版本管理的插件：{configuredFullPath}");
                        }
                        else
                        {
                            _logger.Warning($"发现失效的插件：{newPath}");
                        }
                        continue;
                    }

                    if (configuredFullPath == newPath)
                    {
                        // 插件本次没有发生更新，那就好办了，不需要改动配置，维持原样即可
                        continue;
                    }

                    // The prefix test ignores case; a path inside the root such as
                    // C:\Ext\Foo\1.0\Foo.dll is pointed at the current entry.
                    if (configuredFullPath.StartsWith(rootDirPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // 以下情况不属于受支持的情况：
                        //  - 插件内部的主程序的路径被自定义了，此时需要进行修改
                        _logger.Warning($"发现插件路径中不符合格式要求，将其修复：从 {configuredFullPath} 到 {newPath}");
                        extensions[i] = newPath;
                        hasNetChanged = true;
                    }
                    else
                    {
                        // 另一种情况，用户自己配置了一个外部程序作为主程序
                        _logger.Trace($"发现没有被版本管理的插件 {configuredFullPath}");
                        continue;
                    }
                }
            }
        }

        // Assigning back only on change leaves the configuration untouched when every entry
        // already matched.
        if (hasNetChanged)
        {
            _logger.Trace("更新/修复插件路径");
            _configs.Extension = extensions;
        }
        else
        {
            _logger.Trace("所有插件路径正常，无需更新。");
        }
    }

    /// <summary>
    /// Example: working directory C:\Ext and path C:\Ext\Foo\current\Foo.dll give the relative path
    /// Foo\current\Foo.dll, whose first segment Foo is the id.
    /// </summary>
    private string GetIdFromConfiguredExtensionPath(string extensionPath)
    {
        var relativePath = _workingDirectory.FullName.MakeRelativePath(extensionPath);
        return relativePath.Split(Path.DirectorySeparatorChar)[0];
    }
}
