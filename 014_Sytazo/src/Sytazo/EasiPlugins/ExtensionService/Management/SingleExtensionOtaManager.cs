/*
 * Keeps one extension, identified by id, up to date from the plugin web service. The constructor
 * fixes the installed version once, taken from the manifest, the current executable or 0.0.0.0.
 * CheckNewestVersionAsync fetches the newest package description, and TryUpdateToAsync compares it
 * with that version and, only if it is newer, runs the install path. Installing clears a $TEMP
 * folder under the package root and downloads the package there. It then either renames a single
 * .exe or unpacks an archive, hands the folder to the versioned package directory as the new
 * current version, and clears the temp data again. All calls on one instance share that $TEMP
 * folder, which each install attempt deletes at its start and end.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Rennorex.IO.PackageManagement;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.EasiPlugins.ExtensionService.Models;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Utils;
using Sytazo.EasiPlugins.Web;
using Sytazo.Threading;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiPlugins.ExtensionService.Management;

internal class SingleExtensionOtaManager
{
    /// <summary>
    /// Like the other fields, _currentVersion is set only in the constructor, so an instance keeps
    /// reporting the version installed when it was created, even after a successful update.
    /// </summary>
    private readonly string _id;
    private readonly VersionedPackageDirectory _packageDirectory;
    private readonly ILogger _logger;
    private readonly EasiPluginWeb _otaWeb;
    private readonly System.Version _currentVersion;
    private readonly string _currentVersionString;

    private readonly string _tempDirectory;

    /// <summary>
    /// The extension id is appended as /&lt;id&gt; to form the query path, and the same path
    /// appears in the connection-failure warning.
    /// </summary>
    private const string _route = "/open/api/v1/plugins/extension";

    internal SingleExtensionOtaManager(ILogger logger, DirectoryInfo workingDirectory, EasiPluginWeb web, string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            throw new ArgumentException("不能使用空字符串作为插件的 Id。", nameof(id));
        }
        if (workingDirectory == null)
        {
            throw new ArgumentNullException(nameof(workingDirectory));
        }

        _id = id;
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _otaWeb = web ?? throw new ArgumentNullException(nameof(web));
        var singleExtensionWorkingDirectory = Path.Combine(workingDirectory.FullName, id);
        // _packageDirectory has to be assigned before the version lookup below, because
        // GetManifest reads its RootDirectory.
        _packageDirectory = new VersionedPackageDirectory(singleExtensionWorkingDirectory);

        _tempDirectory = Path.Combine(_packageDirectory.RootDirectory, "$TEMP");

        // 目前暂无 manifest.coin 文件的插件(比如很多开发测试插件)，优先保证现有插件的功能可用
        _currentVersion = GetManifest().RawVersion
                          ?? VersionHelper.ReadExecutableVersion(
                              Path.Combine(workingDirectory.FullName, id, "current", $"{id}.exe"), logger)
                          ?? new System.Version(0, 0, 0, 0);
        _currentVersionString = _currentVersion.ToString(3);
    }

    public async Task<ExtensionPackageModel?> CheckNewestVersionAsync()
    {
        _logger.Trace($"[{_id}] [Start] 检查 {_id} 的新版本");
        try
        {
            // Sends the version from EN.Info in the request model, and the reply becomes the
            // package description.
            var package = await _otaWeb
                .GetAsync<ExtensionPackageModel>($"{_route}/{_id}",
                    new ClientRequestModel(Sytazo.EasiNote.EN.Info.Version)).ConfigureAwait(false);
            _logger.Trace($"[{_id}] [End] 检查 {_id} 的新版本");
            return package;
        }
        catch (Exception exception) when (exception is HttpRequestException or TaskCanceledException)
        {
            // Connection failures and cancellations, which include HttpClient timeouts, end in
            // null, and TryUpdateToAsync treats null as nothing to install; any other exception
            // propagates to the caller.
            _logger.Warning($"[{_id}] [End] 检查 {_id} 的新版本失败，因为无法连接到 <{_otaWeb.Host}{_route}/{_id}>");
            _logger.Warning(exception.GetType().FullName + ": " + exception.Message);
            return null;
        }
    }

    /// <summary>
    /// Returns without touching disk when the package is null or not newer. The last two OtaResult
    /// arguments tell the outcomes apart: (null, false) for no package, (false, null) for not
    /// newer, and (true, isSuccess) after an attempt.
    /// </summary>
    public async Task<OtaResult> TryUpdateToAsync(ExtensionPackageModel? package)
    {
        if (package is null)
        {
            _logger.Trace($"[{_id}] 包为 null，取消 OTA。");
            return new OtaResult(_id, _currentVersionString, null, null, false);
        }

        var version = package.GetVersion();
        var versionString = package.GetVersionString();

        if (version <= _currentVersion)
        {
            _logger.Trace($"[{_id}] 最新版本 {version} 并不比已安装版本 {_currentVersionString} 新，取消 OTA。");
            return new OtaResult(_id, _currentVersionString, versionString, false, null);
        }

        _logger.Message($"[{_id}] [Start] OTA: Id={package.ExtensionId} Version={_currentVersionString}->{version}");
        var result = await TryUpdateToCoreAsync(package).ConfigureAwait(false);
        // The log shows the new version only when IsSuccess is exactly true; false or null logs
        // the old version.
        _logger.Message($"[{_id}] [End] OTA: Id={package.ExtensionId} Version={_currentVersionString}->{(result.IsSuccess == true ? versionString : _currentVersionString)}");
        return result;
    }

    /// <summary>
    /// This method is reached only through TryUpdateToAsync, which has already ruled out null and
    /// non-newer packages.
    /// </summary>
    private async Task<OtaResult> TryUpdateToCoreAsync(ExtensionPackageModel? package)
    {
        var isSuccess = false;
        // versionName names the version folder that CopyAsCurrent fills.
        var versionName = package.GetSafeVersionalFileSystemName()!;
        _logger.Trace($"[{_id}] 清除文件夹 {_tempDirectory}");
        // Clearing first keeps leftovers of an earlier attempt out of this install, which matters
        // because the .exe path hands the whole temp folder to CopyAsCurrent.
        PackageDirectory.Delete(_tempDirectory);
        _logger.Trace($"[{_id}] [Start] 下载插件 {package.ExtensionId} {versionName} {package.PackageFileKey}");
        var singleExtensionFilePath = await DownloadAsync(
            package.PackageFileKey!,
            package.PackageFileName!,
            package.PackageFileSize,
            package.PackageFileMd5)
            .ConfigureAwait(false);
        _logger.Trace($"[{_id}] [End] 已下载插件到 {singleExtensionFilePath ?? "null"}");
        // isSuccess means only that a file was obtained and installed. An exception from copying
        // or extracting leaves the method before isSuccess is set and before the cleanup below
        // runs.
        if (singleExtensionFilePath is not null && File.Exists(singleExtensionFilePath))
        {
            _logger.Trace($"[{_id}] 针对已下载的插件文件 {singleExtensionFilePath}");
            // The branch is chosen by the file name the server reported, compared without regard
            // to case. Names ending in .zip or .enp, and any other name that is not .exe, are all
            // extracted as zip.
            if (package.PackageFileName!.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Trace($"[{_id}] 这实际上是一个 .exe 文件，于是将其复制到插件目录。");
                await CopyToAsync(package.ExtensionId!, versionName, singleExtensionFilePath).ConfigureAwait(false);
            }
            else if (package.PackageFileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) || package.PackageFileName.EndsWith(".enp", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Trace($"[{_id}] 这实际上是一个插件包，于是将其解包到插件目录。");
                await ExtractAsync(versionName, singleExtensionFilePath).ConfigureAwait(false);
            }
            else
            {
                _logger.Trace($"[{_id}] 无法确定这是什么格式的插件，尝试将其当作 zip 解压到插件目录。");
                await ExtractAsync(versionName, singleExtensionFilePath).ConfigureAwait(false);
            }
            isSuccess = true;
        }
        else
        {
            _logger.Trace($"[{_id}] 没有下载到插件文件，无需 OTA {singleExtensionFilePath ?? "null"}");
        }

        _logger.Trace($"[{_id}] 再次清除文件夹 {_tempDirectory}");
        // Runs whether or not a file was downloaded.
        PackageDirectory.Delete(_tempDirectory);
        // Also removes this extension's folder in the app center cache folder.
        PackageDirectory.Delete(Path.Combine(Sytazo.EasiNote.EN.Path.AppCenterCacheFolder, _id));
        return new OtaResult(_id, _currentVersionString, package.GetVersionString(), true, isSuccess);
    }

    /// <summary>
    /// Returns the full path of the downloaded file. It returns null after three failed attempts,
    /// or at once for a key that is not an http or https URL.
    /// </summary>
    private async Task<string?> DownloadAsync(string urlOrKey, string fileName, long fileSize, string? fileMd5)
    {
        // Path.GetFileName drops any directory part of the server's name, so the file stays inside
        // _tempDirectory. For example, "x/y/a.zip" gives "a.zip", while an empty name, "." or ".."
        // falls back to "<id>.zip".
        var packageFileName = string.IsNullOrWhiteSpace(fileName) ? _id + ".zip" : Path.GetFileName(fileName);
        if (string.IsNullOrWhiteSpace(packageFileName) || packageFileName == "." || packageFileName == "..")
        {
            packageFileName = _id + ".zip";
        }
        var expectedFilePath = Path.Combine(_tempDirectory, packageFileName);
        var expectedDownloadingFilePath = Path.Combine(_tempDirectory, packageFileName + ".download");
        _logger.Trace($"[{_id}] 期望插件包的文件路径：{expectedFilePath}");
        _logger.Trace($"[{_id}] 为了确保能够用上这个名字，尝试删除 {expectedDownloadingFilePath}");
        // The download is written to the path FileRenamer returns plus a .download suffix, so a
        // partial file never carries the final name.
        var actualDownloadingFilePath =
            Sytazo.EasiPlugins.IO.FileRenamer.DeleteFileOrGetRenamedFilePath(expectedFilePath, _logger) + ".download";
        _logger.Trace($"[{_id}] 尝试删除完成后，决定采用的下载文件路径是 {actualDownloadingFilePath}");
        // The folder is created after the name is chosen and before the first download, since the
        // update deleted it just before.
        if (!Directory.Exists(_tempDirectory))
        {
            _logger.Trace($"[{_id}] 创建文件夹 {_tempDirectory}");
            Directory.CreateDirectory(_tempDirectory);
        }

        if (urlOrKey.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
            urlOrKey.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            _logger.Trace($"[{_id}] 插件包是一个 url，于是下载它 <{urlOrKey}>");
            // Makes up to three attempts, and after each failure a fresh path is requested from
            // FileRenamer before the next try.
            for (var i = 0; i < 3; i++)
            {
                _logger.Trace($"[{_id}] 第 {i + 1} 次尝试……");
                var result = await _otaWeb.DownloadAsync(urlOrKey, actualDownloadingFilePath, fileSize, fileMd5)
                    .ConfigureAwait(false);
                if (result)
                {
                    // Strips the suffix, e.g. "$TEMP/a.zip.download" becomes "$TEMP/a.zip".
                    var finalFilePath = actualDownloadingFilePath.Substring(0, actualDownloadingFilePath.Length - ".download".Length);
                    _logger.Trace($"[{_id}] 下载成功，将其重命名，从 {actualDownloadingFilePath} 到 {finalFilePath}");
                    File.Move(actualDownloadingFilePath, finalFilePath);
                    return finalFilePath;
                }

                _logger.Trace($"[{_id}] 下载失败，再次尝试删除可能被占用的文件名称 {expectedDownloadingFilePath}");
                actualDownloadingFilePath =
                    IO.FileRenamer.DeleteFileOrGetRenamedFilePath(expectedFilePath, _logger) + ".download";
                _logger.Trace($"[{_id}] 再次尝试删除完成后，决定采用的下载文件路径是 {actualDownloadingFilePath}");
            }
        }
        else
        {
            _logger.Warning($"[{_id}] 插件包 {urlOrKey} 不是一个 url，然而尚未实现下载这种类型的插件。");
        }

        _logger.Trace($"[{_id}] 由于多次尝试没有下载成功，最终放弃……");
        return null;
    }

    /// <summary>
    /// Renames the downloaded file to &lt;id&gt;.exe in its own folder, then installs that whole
    /// folder as the given version. id is the package's ExtensionId, and Path.GetFileName keeps
    /// only its last part. The work runs synchronously, and the method returns an already completed
    /// task.
    /// </summary>
    private Task CopyToAsync(string id, string version, string singleExtensionFilePath)
    {
        var singleExtensionDirectory = new FileInfo(singleExtensionFilePath).Directory!;
        var newSingleExtensionFilePath = Path.Combine(singleExtensionDirectory.FullName, Path.GetFileName(id + ".exe"));
        _logger.Trace($"[{_id}] 复制，从 {singleExtensionFilePath} 到 {newSingleExtensionFilePath}");
        File.Move(singleExtensionFilePath, newSingleExtensionFilePath);
        _logger.Trace($"[{_id}] 将 {singleExtensionDirectory} 复制到等待联接的版本 {version}");
        _packageDirectory.CopyAsCurrent(singleExtensionDirectory, version);
        _logger.Trace($"[{_id}] 已建立 current 的目录联接。");
        return CompletedTask.Value;
    }

    /// <summary>
    /// Unpacks into $TEMP/$Extract, reading entry names as GBK, then installs that folder as the
    /// version; the work is synchronous.
    /// </summary>
    private Task ExtractAsync(string version, string newPackageFilePath)
    {
        var updateDirectory = Path.Combine(_tempDirectory, "$Extract");
        _logger.Trace($"[{_id}] 解压 {newPackageFilePath} 到 {updateDirectory}");
        ZipFile.ExtractToDirectory(newPackageFilePath, updateDirectory, Encoding.GetEncoding("GBK"));
        _logger.Trace($"[{_id}] 将 {updateDirectory} 复制到等待联接的版本 {version}");
        // If CopyAsCurrent returns false, current is moved to broken, replacing any earlier broken
        // copy, and the copy is retried once; the retry's result is not checked.
        if (_packageDirectory.CopyAsCurrent(updateDirectory, version) is false)
        {
            // 遇到版本尝试被修改的情况，将基础目录里面的 current 链接父目录改 broken
            var currentDirectoryPath = Path.Combine(_packageDirectory.RootDirectory, "current");
            var brokenDirectoryPath = Path.Combine(_packageDirectory.RootDirectory, "broken");
            PackageDirectory.Delete(brokenDirectoryPath);
            PackageDirectory.Move(currentDirectoryPath, brokenDirectoryPath, DirectoryOverwriteStrategy.Overwrite);
            _packageDirectory.CopyAsCurrent(updateDirectory, version);
        }
        _logger.Trace($"[{_id}] 已建立 current 的目录联接。");
        return CompletedTask.Value;
    }

    /// <summary>
    /// Reads the Extension section of current/manifest.coin, or of current/manifest.config when the
    /// .coin file does not exist.
    /// </summary>
    private Extension GetManifest()
    {
        var coinPath = Path.Combine(_packageDirectory.RootDirectory, "current", "manifest.coin");
        var normalConfigPath = Path.Combine(_packageDirectory.RootDirectory, "current", "manifest.config");
        if (!File.Exists(coinPath))
        {
            return ConfigurationFactory.FromFile(normalConfigPath).CreateAppConfigurator().Of<Extension>();
        }
        return ConfigurationFactory.FromFile(coinPath).CreateAppConfigurator().Of<Extension>();
    }
}
