/*
 * Checks each plugin folder in the working directory for a newer version and tries to update it,
 * returning one result per plugin handled. The name of each top-level subfolder is used as the
 * plugin id, and a SingleWebToolManager for that id shares the logger, the directory and one web
 * client built from the configured host. Plugins are processed one after another, and each check
 * and update is awaited before the next folder.
 */
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Web;
using Sytazo.EasiPlugins.WebTools.Models;
using System.Collections.Concurrent;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.Cloud;

internal class WebToolUpdatingManager
{
    private readonly EasiPluginWeb _otaWeb;
    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly ExtensionConfiguration _configs;
    /// <summary>
    /// Keeps every id this instance has handled and never removes one, so a later StartOtaAsync
    /// call on the same instance skips those ids.
    /// </summary>
    private readonly ConcurrentDictionary<string, SingleWebToolManager>
        _foundExtensions = new ConcurrentDictionary<string, SingleWebToolManager>();

    public WebToolUpdatingManager(ILogger logger, DirectoryInfo workingDirectory, ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));
        _otaWeb = new EasiNoteWeb(_configs.Host, logger);
    }

    internal async Task<IReadOnlyList<UpdatingResult>> StartOtaAsync()
    {
        _logger.Trace($"{nameof(StartOtaAsync)}");
        var resultList = new List<UpdatingResult>();
        // Only top-level subfolders are visited, so files and nested folders are ignored and an
        // empty directory gives an empty list.
        foreach (var item in this._workingDirectory.EnumerateDirectories("*", SearchOption.TopDirectoryOnly))
        {
            _logger.Trace(item.FullName ?? "null");
            var id = item.Name;
            var extensionManager =
                new SingleWebToolManager(_logger, _workingDirectory, _otaWeb, id);
            // When the id is already registered, the manager just built is discarded without being
            // used.
            if (_foundExtensions.TryAdd(id, extensionManager))
            {
                _logger.Trace($"首次管理 {id} 的 OTA");
                _logger.Trace("[Start] 检查更新");
                var latest = await extensionManager.CheckNewestVersionAsync().ConfigureAwait(false);
                _logger.Trace($"[End] 检查更新，包 {latest?.ExtensionId ?? "null"} 的版本为 {latest?.GetVersionString() ?? "null"}");
                _logger.Trace("[Start] OTA");
                // The check result, which may be null, goes straight into the update attempt, and
                // its result is added whatever the outcome.
                var r = await extensionManager.TryUpdateToAsync(latest).ConfigureAwait(false);
                _logger.Trace("[End] OTA");
                resultList.Add(r);
            }
            else
            {
                _logger.Trace($"发现 {id} 的 OTA 正在被管理，于是取消……");
            }
        }

        return resultList;
    }
}
