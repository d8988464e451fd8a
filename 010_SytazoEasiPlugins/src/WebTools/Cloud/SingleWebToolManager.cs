/*
 * Installs or updates one web tool in a folder named after its id under the working directory. The
 * constructor checks that this folder stays inside the working directory and reads the installed
 * version from current\manifest.config. TryUpdateToAsync compares that version with a server
 * package, and only a newer package goes to TryUpdateToCoreAsync. That method clears a $TEMP
 * folder, downloads the zip there with retries, extracts it and hands the result to a
 * VersionedPackageDirectory as the new current version. CheckNewestVersionAsync fetches the
 * package description and returns null when it cannot connect.
 */
using Sytazo.EasiNote;
using Sytazo.EasiPlugins.IO;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Web;
using Sytazo.EasiPlugins.WebTools.Models;
using dotnetCampus.EasiPlugins;
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Rennorex.IO.PackageManagement;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.Cloud;

/// <summary>
/// 本类型用于管理单个插件包的更新，包括安装、更新。
/// </summary>
/// <remarks>
/// id ，包似乎文件系统中时，大小写敏感的。
/// 但是由于个人开发者在存储东西时，可能没有考虑得很清楚。可能到时候可能发生这种事情：
/// 服务器返回 ExampleTools
/// 安装到 %AppData%\SYTAZO\EasiNote5\WebTools\ExampleTools\current
/// 下次服务器返回 exampletools
/// 将安装到 %AppData%\SYTAZO\EasiNote5\WebTools\exampletools\current
/// 或者可能会遇到同一个东西安装了两份，其中一份无法运行。因此要考虑不同插件间的文件夹大小写问题。
/// </remarks>
class SingleWebToolManager
{
    private readonly string _id;
    private readonly VersionedPackageDirectory _packageDirectory;
    private readonly ILogger _logger;
    private readonly EasiPluginWeb _web;
    private readonly Version _currentVersion;
    private readonly string _currentVersionString;
    private readonly string _tempDirectory;
    private readonly string _manifestFilePath;
    private readonly WebTool _tool;

    internal SingleWebToolManager(ILogger logger, DirectoryInfo workingDirectory, EasiPluginWeb web, string id)
    {
        // Blank ids are rejected before any path is built; PreinstalledWebToolManagement relies on
        // this ArgumentException to skip such entries.
        if (string.IsNullOrWhiteSpace(id)) throw new ArgumentException("不能使用空字符串作为插件的 Id。", nameof(id));
        if (workingDirectory is null) throw new ArgumentNullException(nameof(workingDirectory));
        _id = id;
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _web = web ?? throw new ArgumentNullException(nameof(web));
        var directory = Path.Combine(workingDirectory.FullName, id);
        // Combine does not block ".." or rooted ids, so the resolved path is checked here; an id
        // such as "..\other" ends up outside the working directory and throws.
        if (!IsInsideDirectory(workingDirectory.FullName, directory))
        {
            throw new ArgumentException("插件的 Id 不能指向工作目录之外的位置。", nameof(id));
        }
        _packageDirectory = new VersionedPackageDirectory(directory);
        // Downloads and extraction happen inside the tool's own folder, in $TEMP.
        _tempDirectory = Path.Combine(_packageDirectory.RootDirectory, "$TEMP");
        _manifestFilePath = Path.Combine(directory, "current", "manifest.config");
        // The manifest of the installed current version supplies the id and version that
        // IsInstalled and the update comparison use.
        var manifest = SafeEN.Config.FromFile(_manifestFilePath);
        _ = EN.AppConfigs;
        _tool = manifest.Of<WebTool>();
        _currentVersion = _tool.Version;
        _currentVersionString = _currentVersion.ToString(3);
    }

    /// <summary>
    /// Both conditions must hold: the manifest exists, and its Id equals the requested id with
    /// exact case. A tool installed as "ExampleTools" therefore does not count as installed when
    /// asked for as "exampletools".
    /// </summary>
    public bool IsInstalled => File.Exists(_manifestFilePath) && string.Equals(_tool.Id, _id, StringComparison.Ordinal);

    private static bool IsInsideDirectory(string baseDirectory, string path)
    {
        // Both paths are normalized, and the base gets a trailing separator. With base C:\W, the
        // path C:\W\..\X resolves to C:\X and fails, and C:\WebX\a fails because it does not start
        // with "C:\W\". An id "." resolves to C:\W itself and fails too. The prefix test ignores
        // case.
        var fullBase = Path.GetFullPath(baseDirectory);
        if (!Path.EndsInDirectorySeparator(fullBase))
        {
            fullBase += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
    }

    public async Task<WebToolModel?> CheckNewestVersionAsync()
    {
        _logger.Trace($"[{_id}] [Start] 检查 {_id} 的新版本");
        try
        {
            // A network failure returns null, which TryUpdateToAsync treats as nothing to update.
            var package = await _web.GetAsync<WebToolModel>($"/open/api/v1/plugins/webtool/{_id}", new ClientRequestModel(EN.Info.Version)).ConfigureAwait(false);
            _logger.Trace($"[{_id}] [End] 检查 {_id} 的新版本");
            return package;
        }
        catch (HttpRequestException ex)
        {
            _logger.Warning($"[{_id}] [End] 检查 {_id} 的新版本失败，因为无法连接到 <{_web.Host}/extension/{_id}>");
            _logger.Warning($"{ex.GetType().FullName}: {ex.Message}");
            return null;
        }
    }

    public async Task<UpdatingResult> TryUpdateToAsync(WebToolModel? package)
    {
        if (package is null)
        {
            _logger.Trace($"[{_id}] 包为 null，取消更新。");
            return new UpdatingResult(_id, _currentVersionString, null, null, false);
        }

        var version = package.GetVersion();
        var versionString = package.GetVersionString();
        // With 1.2.0 installed, a server version of 1.2.0 stops here and 1.3.0 goes on to
        // download, so an equal version is never reinstalled.
        if (version <= _currentVersion)
        {
            _logger.Trace($"[{_id}] 最新版本 {version} 并不比已安装版本 {_currentVersionString} 新，取消更新。");
            return new UpdatingResult(_id, _currentVersionString, versionString, false, null);
        }
        else
        {
            // 此时需要更新
            _logger.Message($"[{_id}] [Start] 更新: Id={package.ExtensionId} Version={_currentVersionString}->{version}");
            var ret = await TryUpdateToCoreAsync(package).ConfigureAwait(false);
            // The end log shows the new version only when IsSuccess is exactly true; otherwise it
            // repeats the installed version.
            _logger.Message($"[{_id}] [End] 更新: Id={package.ExtensionId} Version={_currentVersionString}->{(ret.IsSuccess == true ? versionString : _currentVersionString)}");
            return ret;
        }
    }

    private async Task<UpdatingResult> TryUpdateToCoreAsync(WebToolModel package)
    {
        var isSuccess = false;
        // This name becomes the version folder passed to ExtractAsync.
        var versionName = package.GetSafeVersionalFileSystemName();

        // 确保不会有残留的无用的文件
        _logger.Trace($"[{_id}] 清除文件夹 {_tempDirectory}");
        // Clearing first keeps files from an earlier interrupted attempt out of the new download.
        PackageDirectory.Delete(_tempDirectory);

        // 下载新的包
        _logger.Trace($"[{_id}] [Start] 下载插件 {package.ExtensionId} {versionName} {package.PackageFileKey}");
        var newPackageFilePath = await DownloadAsync(package.PackageFileKey, package.PackageFileName, package.PackageFileSize, package.PackageFileMd5).ConfigureAwait(false);
        _logger.Trace($"[{_id}] [End] 已下载插件到 {newPackageFilePath ?? "null"}");

        // 分析下载结果并更新
        if (newPackageFilePath is not null && File.Exists(newPackageFilePath))
        {
            // 根据最新的包文件创建一个包文件夹
            _logger.Trace($"[{_id}] 针对已下载的插件文件 {newPackageFilePath}，将其解压。");
            isSuccess = await ExtractAsync(versionName, newPackageFilePath).ConfigureAwait(false);
        }
        else
        {
            _logger.Trace($"[{_id}] 没有下载到插件文件，无需更新 {newPackageFilePath ?? "null"}");
        }

        // 确保不会有残留的无用的文件
        _logger.Trace($"[{_id}] 再次清除文件夹 {_tempDirectory}");
        // Runs whether or not download and extraction succeeded, removing the zip and the $Extract
        // folder with the rest of $TEMP.
        PackageDirectory.Delete(_tempDirectory);
        return new UpdatingResult(_id, _currentVersionString, package.GetVersionString(), true, isSuccess);
    }

    private async Task<string?> DownloadAsync(string urlOrKey, string fileName, long fileSize, string fileMd5)
    {
        // A blank name, or one that escapes $TEMP such as "..\x.zip", falls back to the id plus
        // ".zip".
        var safeFileName = string.IsNullOrWhiteSpace(fileName) || !IsInsideDirectory(_tempDirectory, Path.Combine(_tempDirectory, fileName))
            ? _id + ".zip"
            : fileName;
        var expectedFilePath = Path.Combine(_tempDirectory, safeFileName);
        var expectedDownloadingFilePath = Path.Combine(_tempDirectory, safeFileName + ".download");
        _logger.Trace($"[{_id}] 期望插件包的文件路径：" + expectedFilePath);
        _logger.Trace($"[{_id}] 为了确保能够用上这个名字，尝试删除 {expectedDownloadingFilePath}");
        // The download is written under a ".download" suffix and renamed only after success, so
        // the final file name never holds a partial download.
        var actualDownloadingFilePath = FileRenamer.DeleteFileOrGetRenamedFilePath(expectedFilePath, _logger) + ".download";
        _logger.Trace($"[{_id}] 尝试删除完成后，决定采用的下载文件路径是 {actualDownloadingFilePath}");
        if (!Directory.Exists(_tempDirectory))
        {
            _logger.Trace($"[{_id}] 创建文件夹 {_tempDirectory}");
            // The folder is created only after the path is chosen, because $TEMP was deleted at
            // the start of the update.
            Directory.CreateDirectory(_tempDirectory);
        }

        // Only http and https sources are downloaded; any other key logs a warning and returns
        // null without retrying.
        if (urlOrKey.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
            urlOrKey.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            _logger.Trace($"[{_id}] 插件包是一个 url，于是下载它 <{urlOrKey}>");
            // At most three attempts are made, and the expected size and MD5 are passed to the web
            // client on each one.
            for (var i = 0; i < 3; i++)
            {
                _logger.Trace($"[{_id}] 第 {i + 1} 次尝试……");
                var ret = await _web.DownloadAsync(urlOrKey, actualDownloadingFilePath, fileSize, fileMd5).ConfigureAwait(false);
                if (ret)
                {
                    // Stripping the suffix restores the chosen name; for example, pkg.zip.download
                    // becomes pkg.zip.
                    var finalFilePath = actualDownloadingFilePath.Substring(0, actualDownloadingFilePath.Length - ".download".Length);
                    _logger.Trace($"[{_id}] 下载成功，将其重命名，从 {actualDownloadingFilePath} 到 {finalFilePath}");
                    File.Move(actualDownloadingFilePath, finalFilePath);
                    return finalFilePath;
                }

                _logger.Trace($"[{_id}] 下载失败，再次尝试删除可能被占用的文件名称 {expectedDownloadingFilePath}");
                // After a failed attempt, the download path is chosen again before the next try.
                actualDownloadingFilePath = FileRenamer.DeleteFileOrGetRenamedFilePath(expectedFilePath, _logger) + ".download";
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

    private Task<bool> ExtractAsync(string version, string newPackageFilePath)
    {
        // Extraction happens inside $TEMP, so the final cleanup of the update removes it too.
        var tempExtractPath = Path.Combine(_tempDirectory, "$Extract");
        _logger.Trace($"[{_id}] 解压 {newPackageFilePath} 到 {tempExtractPath}");
        try
        {
            // Entry names inside the archive are decoded as GBK.
            ZipFile.ExtractToDirectory(newPackageFilePath, tempExtractPath, Encoding.GetEncoding("GBK"));
        }
        catch (InvalidDataException)
        {
            // An unreadable archive removes the partial extraction and reports failure instead of
            // throwing.
            _logger.Warning($"[{_id}] 插件不是可被识别的 zip 包，位置：{tempExtractPath}");
            PackageDirectory.Delete(tempExtractPath);
            return Task.FromResult(false);
        }
        catch (Exception ex)
        {
            // Any other extraction error is logged with its exception and handled the same way.
            _logger.Error(ex, $"[{_id}] 插件解压失败，位置：{tempExtractPath}");
            PackageDirectory.Delete(tempExtractPath);
            return Task.FromResult(false);
        }

        _logger.Trace($"[{_id}] 将 {tempExtractPath} 复制到等待联接的版本 {version}");
        // Only a fully extracted folder reaches the package directory, under the name from
        // GetSafeVersionalFileSystemName.
        _packageDirectory.CopyAsCurrent(tempExtractPath, version);
        _logger.Trace($"[{_id}] 已建立 current 的目录联接。");

        return Task.FromResult(true);
    }
}
