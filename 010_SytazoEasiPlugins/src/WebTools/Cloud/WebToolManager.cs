/*
 * Runs one plugin maintenance pass over a working directory. It creates the directory if it is
 * missing, updates the plugins already present, and then fetches the preinstalled plugins, logging
 * a summary table after each phase. The logger, directory and configuration given to the
 * constructor are passed unchanged to both helpers, and the updates finish before preinstalling
 * starts.
 */
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.WebTools.Models;
using System;

using Rennorex.Logging;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiPlugins.WebTools.Cloud;

internal class WebToolManager
{
    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly ExtensionConfiguration _configs;

    /// <summary>
    /// Throws ArgumentNullException for any null argument, so RunAsync never has to check these
    /// fields.
    /// </summary>
    public WebToolManager(ILogger logger, DirectoryInfo workingDirectory, ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));
    }

    internal async Task RunAsync()
    {
        // The update phase enumerates this directory's subfolders, which throws on a missing
        // directory; creating it lets a first run go on with zero updates.
        if (!Directory.Exists(_workingDirectory.FullName))
        {
            _logger.Trace($"没有插件目录，创建新的：{_workingDirectory.FullName}");
            _workingDirectory.Create();
        }

        _logger.Trace("[Start] 插件更新");
        var wtum = new WebToolUpdatingManager(_logger, _workingDirectory, _configs);
        var numberOfUpdates = await wtum.StartOtaAsync().ConfigureAwait(false);
        _logger.Trace("[End] 插件更新");
        // The update summary is logged only when at least one plugin folder was processed; each
        // column turns an UpdatingResult into text, and null fields show as "null".
        if (numberOfUpdates.Count > 0)
        {
            _logger.MessageTable("插件更新全部完成，摘要如下：",
                numberOfUpdates,
                new Dictionary<string, Func<UpdatingResult, string>>(StringComparer.Ordinal)
                {
                    {"Key", static x => x.ExtensionId},
                    {"CurrentVersion", static x => x.CurrentVersion ?? "null"},
                    {"LatestVersion", static x=>x.LatestVersion?? "null"},
                    {"NeedUpdate", static x=>x.NeedUpdate is { } v ? $"{v}" : "null"},
                    {"IsSuccess", static x=>x.IsSuccess is { } v ? $"{v}" : "null"},
                });
        }

        _logger.Trace("[Start] 拉取预装插件");
        var preinstalledResult =
            await new PreinstalledWebToolManagement(_logger, _workingDirectory, _configs).InstallAsync().ConfigureAwait(false);
        _logger.Trace("[End] 拉取预装插件");
        // The preinstall summary is logged even when the list is empty; its columns reuse
        // UpdatingResult, showing LatestVersion as InstallVersion and NeedUpdate as NeedInstall.
        _logger.MessageTable("插件已预装完成，摘要如下：",
            preinstalledResult,
            new Dictionary<string, Func<UpdatingResult, string>>(StringComparer.Ordinal)
            {
                {"Key", static x => x.ExtensionId},
                {"CurrentVersion", static x => x.CurrentVersion ?? "null"},
                {"InstallVersion", static x=>x.LatestVersion?? "null"},
                {"NeedInstall", static x=>x.NeedUpdate is { } v ? $"{v}" : "null"},
                {"IsSuccess", static x=>x.IsSuccess is { } v ? $"{v}" : "null"},
            });
    }
}
