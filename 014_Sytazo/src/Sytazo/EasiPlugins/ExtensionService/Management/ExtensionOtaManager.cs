/*
 * Collects extension ids from three sources: the folders in the working directory, an Extensions
 * folder beside the entry program, and the configured entry paths. It then checks and applies
 * updates for each id one at a time. FindAllExtensions merges the ids case-insensitively, and
 * StartOtaAsync runs a SingleExtensionOtaManager per id that checks the newest version and tries
 * to update to it. A concurrent dictionary shared across calls on one instance stops an id from
 * being handled twice, and skipped ids are left out of the returned list.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.EasiPlugins.ExtensionService.Models;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Web;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.ExtensionService.Management;

internal class ExtensionOtaManager
{
    /// <summary>
    /// Keyed by id with ordinal comparison; entries are never removed, so a second StartOtaAsync on
    /// the same instance skips every id it already handled.
    /// </summary>
    private readonly ConcurrentDictionary<string, SingleExtensionOtaManager> _foundExtensions = new();
    private readonly EasiPluginWeb _otaWeb;
    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly Sytazo.EasiPlugins.Models.ExtensionConfiguration _configs;

    public ExtensionOtaManager(ILogger logger, DirectoryInfo workingDirectory, Sytazo.EasiPlugins.Models.ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));

        // The web client is built once from the configured host and shared by every per-extension
        // manager.
        _otaWeb = new EasiNoteWeb(_configs.Host, logger);
    }

    internal async Task<IReadOnlyList<OtaResult>> StartOtaAsync()
    {
        _logger.Trace(string.Empty);

        var foundExtensions = FindAllExtensions();
        return await StartExtensionOtaAsync(foundExtensions).ConfigureAwait(false);
    }

    private async Task<List<OtaResult>> StartExtensionOtaAsync(IReadOnlyList<string> extensionIds)
    {
        var resultList = new List<OtaResult>();

        // Ids are processed sequentially; each update finishes before the next check starts.
        foreach (var extensionId in extensionIds)
        {
            var result = await StartOtaAsync(extensionId).ConfigureAwait(false);
            if (result != null)
            {
                resultList.Add(result);
            }
        }
        return resultList;
    }

    private IReadOnlyList<string> FindAllExtensions()
    {
        var foundIds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        var dllDir = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Extensions"));
        // The Extensions folder beside the entry program is optional.
        var dllDirs = dllDir.Exists ? dllDir.EnumerateDirectories("*", SearchOption.TopDirectoryOnly) : Enumerable.Empty<DirectoryInfo>();
        foreach (var dir in _workingDirectory.EnumerateDirectories("*", SearchOption.TopDirectoryOnly).Concat(dllDirs))
        {
            var currentDir = new DirectoryInfo(Path.Combine(dir.FullName, "current"));
            
            var manifestCoinPath = Path.Combine(currentDir.FullName, "manifest.coin");
            var manifestConfigPath = Path.Combine(currentDir.FullName, "manifest.config");
            // The manifest is read before the current folder's existence is checked below;
            // manifest.config is the fallback when manifest.coin is absent.
            var oldExtension = File.Exists(manifestCoinPath)
                ? ConfigurationFactory.FromFile(manifestCoinPath).CreateAppConfigurator().Of<Models.Extension>()
                : ConfigurationFactory.FromFile(manifestConfigPath).CreateAppConfigurator().Of<Models.Extension>();

            if (Directory.Exists(currentDir.FullName))
            {
                // 文件夹格式正确
                var idConfig = oldExtension.Id;
                // Without a manifest Id, the id is the name of the first .dll, or else the first
                // .exe, directly inside the extension folder, minus its extension. For example,
                // Foo.Plugin.dll gives Foo.Plugin. With neither file present, the folder name is
                // used.
                string id = idConfig.HasValue
                    ? idConfig
                    : (dir.EnumerateFiles("*.dll").FirstOrDefault()?.FullName ?? dir.EnumerateFiles("*.exe").FirstOrDefault()?.FullName) is { } fullName
                        ? Path.GetFileNameWithoutExtension(fullName)
                        : dir.Name;
                // The dictionary ignores case, so Foo and foo from different sources count as one
                // id, keeping the casing seen first.
                foundIds[id] = id;
                _logger.Trace($"发现需要更新的插件 {id}");
            }
            else
            {
                _logger.Message($"发现插件 {dir.Name}，但因缺少 current 文件夹而无法识别更新信息，忽略。");
            }
        }

        foreach (var item in _configs.Extension)
        {
            // Configured entries add their file name without extension, e.g.
            // C:\Ext\Foo\current\Foo.dll adds Foo, but only when the file exists.
            var exeName = Path.GetFileNameWithoutExtension(Path.GetFullPath(item));
            if (File.Exists(item))
            {
                foundIds[exeName] = exeName;
                _logger.Trace($"发现需要更新的插件 {exeName}");
            }
            else
            {
                _logger.Trace($"发现失效的插件 {exeName}");
            }
        }

        return foundIds.Keys.ToList();
    }

    private async Task<OtaResult?> StartOtaAsync(string extensionId)
    {
        // 直接加进去，加成功了就须要管理它；加失败就是已经在更新中了的
        var extensionManager = new SingleExtensionOtaManager(_logger, _workingDirectory, _otaWeb, extensionId);
        // TryAdd fails when the id is already present; null is then returned and no update is
        // attempted.
        if (_foundExtensions.TryAdd(extensionId, extensionManager))
        {
            _logger.Trace("首次管理 " + extensionId + " 的 OTA");

            // 流程：
            // 1. 检查更新。
            // 2. 进行 OTA
            _logger.Trace("[Start] 检查更新");
            var newestVersion = await extensionManager.CheckNewestVersionAsync().ConfigureAwait(false);
            _logger.Trace("[End] 检查更新，包 " + (newestVersion?.ExtensionId ?? "null")
                + " 的版本为 " + (newestVersion?.GetVersionString() ?? "null"));

            _logger.Trace("[Start] OTA");
            // newestVersion may be null; it is passed on unchanged, and the logging above guards
            // it with null-conditional access.
            var otaResult = await extensionManager.TryUpdateToAsync(newestVersion).ConfigureAwait(false);
            _logger.Trace("[End] OTA");

            return otaResult;
        }
        else
        {
            _logger.Trace("发现 " + extensionId + " 的 OTA 正在被管理，于是取消……");
            return null;
        }
    }
}
