/*
 * Installs the web tools that the server lists as preinstalled, then records their ids in the
 * extension configuration. InstallAsync first fetches the list. It then runs each entry through
 * InstallWebToolsAsync, which gives one SingleWebToolManager per id the job of installing, and
 * finally merges the fetched ids into WebExtensions. The web client, working directory and
 * configuration are set once in the constructor and shared by every step. A failed list request
 * yields an empty list, so nothing is installed or merged.
 */
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Web;
using Sytazo.EasiPlugins.WebTools.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.Cloud;

/// <summary>
/// 本类型用于预装的插件包的管理。
/// </summary>
class PreinstalledWebToolManagement
{
    private readonly EasiPluginWeb _web;
    private readonly ILogger _logger;
    private readonly DirectoryInfo _workingDirectory;
    private readonly ExtensionConfiguration _configs;

    public PreinstalledWebToolManagement(ILogger logger, DirectoryInfo workingDirectory, ExtensionConfiguration configs)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        _configs = configs ?? throw new ArgumentNullException(nameof(configs));
        // The client is built from the configured host and passed to every SingleWebToolManager,
        // so the list request and each per-tool download go to the same server.
        _web = new EasiNoteWeb(_configs.Host, logger);
    }

    /// <summary>
    /// 安装预装的插件包。
    /// </summary>
    public async Task<List<UpdatingResult>> InstallAsync()
    {
        var list = await PullPreinstalledWebToolsAsync().ConfigureAwait(false);
        var resultList = await InstallWebToolsAsync(list).ConfigureAwait(false);
        // Runs after installation and receives the whole fetched list. Blacklisted, already
        // installed and failed entries are therefore merged into WebExtensions as well.
        AppendWebToolsIntoConfigs(list);
        return resultList;
    }

    private async Task<List<WebToolModel>> PullPreinstalledWebToolsAsync()
    {
        try
        {
            var list = await _web.GetAsync<List<WebToolModel>>("/open/api/v1/plugins/webtool/preInstall/list",
                new ListClientRequestModel(EasiNote.EN.Info.Version))
                .ConfigureAwait(false);
            _logger.Trace($"拉取到 {list?.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "null"} 个预装插件。");
            // A null response is logged as "null" and turned into an empty list, so the callers
            // can iterate without a null check.
            return (list ?? new List<WebToolModel>());
        }
        catch (HttpRequestException ex)
        {
            // Only HttpRequestException is caught here; any other exception from the request
            // reaches InstallAsync's caller.
            _logger.Warning($"拉取 Web 预装插件列表失败，因为无法连接到 <{_web.Host}/open/api/v1/plugins/webtool/preInstall/list>");
            _logger.Warning($"{ex.GetType().FullName}: {ex.Message}");
            return new List<WebToolModel>();
        }
    }

    private async Task<List<UpdatingResult>> InstallWebToolsAsync(List<WebToolModel> list)
    {
        // 安装被管理的 WebTools
        var blacklist = _configs.AutoInstallBlacklist.ToList();
        // Only entries that reach TryUpdateToAsync add a result; skipped entries leave nothing in
        // the returned list.
        var resultList = new List<UpdatingResult>();
        // The blacklist test ignores case, so a blacklisted "exampletools" also blocks
        // "ExampleTools".
        foreach (var model in list)
        {
            if (string.IsNullOrWhiteSpace(model.ExtensionId))
            {
                _logger.Trace($"发现 Id 为 null 的插件，无法安装。");
                continue;
            }

            // 跳过黑名单
            if (blacklist.Contains(model.ExtensionId, StringComparer.OrdinalIgnoreCase))
            {
                _logger.Trace($"插件 {model.ExtensionId} 在禁止自动安装黑名单中，放弃安装。");
                continue;
            }

            // 针对每一个插件，若未安装则安装

            SingleWebToolManager extensionManager;
            try
            {
                extensionManager = new SingleWebToolManager(_logger, _workingDirectory, _web, model.ExtensionId);
            }
            catch (ArgumentException)
            {
                // The constructor throws ArgumentException for a blank id or for one whose path
                // leaves the working directory, such as "..\x". Such an entry is skipped rather
                // than ending the loop.
                _logger.Warning($"插件 {model.ExtensionId} 的 Id 无法作为安装目录，放弃安装。");
                continue;
            }
            if (extensionManager.IsInstalled)
            {
                _logger.Trace($"插件 {model.ExtensionId} 已安装，无需再次安装。");
                continue;
            }

            // Each install that actually starts waits three seconds first, so N missing tools add
            // at least 3·N seconds to InstallAsync.
            await Task.Delay(3000).ConfigureAwait(false);
            _logger.Trace($"插件 {model.ExtensionId} 未安装，开始安装。");
            var result = await extensionManager.TryUpdateToAsync(model).ConfigureAwait(false);
            resultList.Add(result);
        }

        return resultList;
    }

    private void AppendWebToolsIntoConfigs(IEnumerable<WebToolModel> list)
    {
        // 将预装插件合并到配置中
        _logger.Trace($"将预装插件合并到 WebExtensions 配置中。");
        var selectModels = list.Select(x => x.ExtensionId);
        var curList = _configs.WebExtensions.ToList();
        // Union uses the default case-sensitive comparer, drops duplicates and keeps order. For
        // example, current [A, b] with fetched [B, C] gives [A, b, B, C].
        var unionList = curList.Union(selectModels).ToList();
        _configs.WebExtensions = unionList;
    }
}
