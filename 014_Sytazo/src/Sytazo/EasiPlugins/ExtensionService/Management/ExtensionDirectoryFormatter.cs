/*
 * Converts plugin folders from a flat layout into versioned subfolders when the extension service
 * starts. FormatAllDirectoriesAsync runs the lazy FormatAllDirectories on a thread-pool task. That
 * method walks each top-level folder under the working directory and calls FormatDirectory.
 * FormatDirectory decides from the presence of <folder>.exe whether the folder is flat, reads the
 * exe's version and calls MoveFilesIntoDirectory. Back in the loop, a current link to the version
 * folder is created when none exists, and the folder name is reported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.EasiPlugins.IO;
using Sytazo.EasiPlugins.Utils;
using Rennorex.IO;
using Rennorex.IO.PackageManagement;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.ExtensionService.Management
{
    /// <summary>
    /// 扫描插件的版本文件夹，判断并格式化它们使其符合规范。
    /// </summary>
    /// <remarks>
    /// <para>
    /// 针对的问题是：旧版 Windows SetupFactory 在升级文件时会出现一些弱智问题，比如翻车电子扫描图等程序文件 Right Now. 和存档文件 Right Now.互弄而造成崩溃或异常的问题。
    /// 而新的安装程序会采用版本文件夹切换的形式来规避文件被占用甚至破坏程序包的问题。但这样一来，对于老旧版本的程序包来说，第一次安装后仍然会面临翻车电子扫描图与存档文件相互弄坏的问题。
    /// 为此不得不做到一些尴尬的操作，以下是流程设计。
    /// </para>
    /// <para>
    /// 在扩展程序服务启动时，此类会自动尝试格式化扩展程序目录为符合规范的结构。
    /// 格式化完毕后，扩展程序服务将读取 current 目录来启动扩展程序和配置文件。
    /// 扩展程序服务不应将 current 视为格式化程序，因为新版的 exe 可能会没有自带 current。见下文“对于具体的方案”。
    /// </para>
    /// <list type="number">
    /// <item>此旧版格式目录 <see cref="FormatDirectory"/>。</item>
    /// <item>首先要照顾到用户自行把插件放过来的情况。</item>
    /// <item>
    /// <para>有两种情况，分别是：1）<c>_test</c> 文件夹；2）存在和文件夹名相同的 exe 文件。</para>
    /// <para>第一种情况，继续判断是否存在 <c>config.json</c> 文件；具体方法：罗列第一层文件夹下名称为 <c>config.json</c> 的文件，如果不存在则</para>
    /// <para>第二种情况，直接判定为版本冲突文件夹。</para>
    /// </item>
    /// <item>其次还要判定程序是否已经被格式化过了。包含两种情况：1）发现 <c>current</c> 文件夹；2）不存在和文件夹名相同的 exe 文件。</item>
    /// </list>
    /// <para>对于具体的方案：目标结构为，</para>
    /// <example>
    /// <code>
    /// C:\Program Files\Whiteboard_Ntfs_Extensions\Third\
    /// ├──Right_Now\
    /// │  ├──1.0.1.0\
    /// │  │  ├──Right_Now.exe
    /// │  │  └──other files...
    /// │  ├──1.0.2.0\
    /// │  │  ├──Right_Now.exe
    /// │  │  └──other files...
    /// │  └──current
    /// │     └──Right_Now.exe -> ..\1.0.2.0\Right_Now.exe
    /// └──Other_Right_Now\
    ///    ├──1.0.2.0\
    ///    │  ├──Right_Now.exe
    ///    │  └──other files...
    ///    └──current
    ///       └──Right_Now.exe -> ..\1.0.2.0\Right_Now.exe
    /// </code>
    /// </example>
    /// <para>
    /// 采用 current 的原因是，不知道如何重定向 Assembly 相关的 dll 到版本目录下。
    /// 于是决定采用目录联接或者符号链接的方式让程序包最终都存在于 current 这一个固定目录下。
    /// 不使用第一层目录的符号链接，而使用第二层目录的文件符号链接的原因是 .NET 无法使用第一层目录的符号链接作为程序包目录。
    /// </para>
    /// <para>
    /// 对于之前的版本：目标结构为，
    /// <example>
    /// <code>
    /// C:\Program Files\Whiteboard_Ntfs_Extensions\Third\
    /// ├──Right_Now\
    /// │  ├──Right_Now.exe
    /// │  └──other files...
    /// └──Other_Right_Now\
    ///    ├──1.0.2.0\
    ///    │  ├──Right_Now.exe
    ///    │  └──other files...
    ///    └──current
    ///       └──* -> ..\1.0.2.0\*
    /// </code>
    /// </example>
    /// 插件的版本从其启动程序中读取。
    /// </para>
    /// </remarks>
    public class ExtensionDirectoryFormatter
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Root whose immediate child folders are each treated as one plugin, the child's name
        /// being the plugin id.
        /// </summary>
        private readonly DirectoryInfo _workingDirectory;

        /// <summary>
        /// Both arguments are required despite the nullable parameter type; a null one throws
        /// ArgumentNullException.
        /// </summary>
        public ExtensionDirectoryFormatter(ILogger _logger, DirectoryInfo? workingDirectory)
        {
            this._logger = _logger ?? throw new ArgumentNullException(nameof(_logger));
            _workingDirectory = workingDirectory ?? throw new ArgumentNullException(nameof(workingDirectory));
        }

        /// <summary>
        /// 格式化已存在的 Extensions 文件夹的全部插件绿色包文件夹下的所有文件及其版本文件夹。
        /// 返回格式化之后的文件夹列表。
        /// </summary>
        internal async Task<IReadOnlyList<string>> FormatAllDirectoriesAsync()
        {
            _logger.Trace();
            // ToList runs inside Task.Run so the whole lazy iteration, including every copy,
            // delete and link, happens on the pool thread; returning the bare iterator would defer
            // that work to whoever enumerates it.
            return await Task.Run(() => FormatAllDirectories().ToList()).ConfigureAwait(false);
        }

        private IEnumerable<string> FormatAllDirectories()
        {
            _logger.Trace("格式化 Extensions 文件夹");
            // Only direct children are visited, and enumeration is lazy, so folders are examined
            // one at a time as results are pulled.
            foreach (var id in _workingDirectory.EnumerateDirectories("*", SearchOption.TopDirectoryOnly))
            {
                _logger.Trace($"{id.FullName ?? "null"}");
                var formatted = FormatDirectory(id.Name);
                // A null result means the folder was not flat or its version could not be read;
                // such folders get no link and are not reported.
                if (formatted != null)
                {
                    _logger.Trace($"格式化 {id.Name} 完毕，已格式化为版本 {formatted}。");
                    var currentDirectory = Path.Combine(id.FullName, "current");
                    var versionedDirectory = Path.Combine(id.FullName, formatted);
                    // An existing current directory, whether a real folder or a link, is kept, so
                    // a later run does not relink it to a newly derived version.
                    if (Directory.Exists(currentDirectory))
                    {
                        _logger.Trace($"原来的目录联接是有效的，无需建立目录联接 {currentDirectory}");
                    }
                    else
                    {
                        _logger.Trace($"建立目录联接，联接 {currentDirectory} 目标 {versionedDirectory}");
                        PackageDirectory.Link(currentDirectory, versionedDirectory, true);
                    }
                    // Only reformatted folder names are yielded, e.g. Right_Now after its files
                    // went into Right_Now\1.0.2.
                    yield return id.Name;
                }
            }
        }

        /// <summary>
        /// 格式化已存在的插件绿色包文件夹下的所有文件及其版本文件夹。返回格式化之后的文件夹，或者在不需要格式化的时候返回 <see langword="null"/>。
        /// </summary>
        /// <param name="id">插件的 ID。</param>
        private string? FormatDirectory(string id)
        {
            _logger.Trace($"{nameof(id)}={id}");
            var workingDirectory = Path.Combine(_workingDirectory.FullName, id);
            // A flat plugin is recognised solely by an exe named like its folder directly inside
            // it, e.g. Right_Now\Right_Now.exe.
            var possibleEntryPoint = Path.Combine(workingDirectory, id + ".exe");
            _logger.Trace($"格式化目录 {workingDirectory}");

            if (File.Exists(possibleEntryPoint))
            {
                _logger.Trace($"发现上古年代插件 {possibleEntryPoint}");
                var version = VersionHelper.ReadExecutableVersion(possibleEntryPoint, _logger);
                // Without a readable version there is no target folder name, so the folder is left
                // untouched and null is returned after the warning.
                if (version != null)
                {
                    // Only top-level files are selected; subfolders stay where they are. The
                    // sequence is lazy and is read inside MoveFilesIntoDirectory.
                    var filesToMove = new DirectoryInfo(workingDirectory).EnumerateFiles("*.*", SearchOption.TopDirectoryOnly);
                    var versionedName = version.ToString(3);
                    var versionedDirectory = new DirectoryInfo(Path.Combine(workingDirectory, versionedName));
                    _logger.Warning($"移动文件夹中的文件，从 {workingDirectory} 到 {versionedDirectory}");
                    MoveFilesIntoDirectory(filesToMove, versionedDirectory);
                    // The version name is returned whether the files were copied or deleted, so
                    // the caller links current to that folder in both cases.
                    return versionedName;
                }
                _logger.Warning($"无法获取到插件版本号 {possibleEntryPoint}");
            }
            else
            {
                _logger.Trace($"目录不存在上古插件，无需格式化");
            }

            return null;
        }

        /// <summary>
        /// 把所有存在的文件移入版本号文件夹中。此方法需要小心地处理防杀毒软件的加速。
        /// </summary>
        /// <param name="files">需要移动的文件。</param>
        /// <param name="versionedDirectory">版本号文件夹，即目标文件夹。</param>
        private void MoveFilesIntoDirectory(IEnumerable<FileInfo> files, DirectoryInfo versionedDirectory)
        {
            // An existing version folder is taken as already holding this version, so the loose
            // top-level files are deleted rather than copied over it.
            if (Directory.Exists(versionedDirectory.FullName))
            {
                _logger.Trace($"然而目标文件夹已存在，认为已不需要格式化了。");
                foreach (var file in files)
                {
                    _logger.Trace($"删除文件 {file.FullName}。");
                    FileRenamer.DeleteFileWithTargetRenaming(file.FullName, _logger);
                }
            }
            else
            {
                _logger.Trace($"目标文件夹正好不存在，于是将文件移入。");
                if (!Directory.Exists(versionedDirectory.FullName))
                {
                    _logger.Trace($"创建文件夹 {versionedDirectory.FullName}。");
                    Directory.CreateDirectory(versionedDirectory.FullName);
                }
                foreach (var file in files)
                {
                    _logger.Trace($"移入文件 {file.FullName}。");
                    var destFilePath = Path.Combine(versionedDirectory.FullName, file.Name);
                    // Each file keeps its name under the version folder, e.g. Right_Now.exe goes
                    // to Right_Now\1.0.2\Right_Now.exe.
                    FileRenamer.CopyFileWithTargetRenaming(file.FullName, destFilePath, _logger, true);
                }
            }
        }
    }
}
