/*
 * Registers, for the current user, a file extension whose default handler is a ProgID, and that
 * ProgID's open command pointing at this plugin's executable. The constructor finds the executable
 * by matching the running assembly's file name against the paths in the configuration. Run then
 * writes the extension entry followed by the program entry. Each step logs its own exception and
 * returns, so a failure in the first does not stop the second.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Sytazo.EasiPlugins.Models;
using Path = System.IO.Path;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.IO.Registry
{
    internal class RegistrySettingHandler
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Full path of the plugin executable, or empty when no configured path matched;
        /// RegisterProgram checks it before writing.
        /// </summary>
        private readonly string _extensionPath;

        public string ProgramId { get; }
        public string FileExtension { get; }
        public string? ProgramTypeName { set; get; }
        public string? ProgramFriendlyTypeName { set; get; }

        public RegistrySettingHandler(string programId, string fileExtension, ILogger logger,
            ExtensionConfiguration configs)
        {
            _logger = logger;
            ProgramId = programId;
            FileExtension = fileExtension;
            // 正在运行的插件程序的文件名，用于跳转安装目录获取插件程序的完整路径
            var selfFileName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            // Takes the first configured path whose file name equals the running assembly's,
            // ignoring case, e.g. C:\X\Plugin.exe matches a running Plugin.exe.
            var filePath = configs.Extension.FirstOrDefault(x =>
                string.Equals(Path.GetFileName(x),
                    selfFileName,
                    StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                // GetFullPath resolves a relative configured path against the process's current
                // directory.
                _extensionPath = Path.GetFullPath(filePath);
            }
            else
            {
                _extensionPath = string.Empty;
                _logger.Warning($"Cannot Get Extension Path By {selfFileName}");
            }
        }

        /// <summary>
        /// 执行注册表操作
        /// </summary>
        public void Run()
        {
            // The extension entry is written even when no executable path was found, since
            // RegisterFileExtension does not read it.
            RegisterFileExtension();
            RegisterProgram();
        }

        /// <summary>
        /// 注册文件类型
        /// </summary>
        private void RegisterFileExtension()
        {
            _logger.Trace($"Start Register File Extension {FileExtension}");
            try
            {
                var fileExtensionHandler = new RegisterFileExtensionHandler(FileExtension)
                {
                    ContentType = "application/octet-stream",
                    PerceivedType = "application",
                    DefaultProgramId = ProgramId,
                };
                fileExtensionHandler.WriteToCurrentUser();
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Fail When Register File Extension {FileExtension}");
            }
        }

        /// <summary>
        /// 注册应用程序
        /// </summary>
        private void RegisterProgram()
        {
            _logger.Trace($"Start Register Program {ProgramId}");
            // Skips the program entry when the executable is not on disk, which also covers the
            // case where no configured path matched.
            if (!File.Exists(_extensionPath))
            {
                _logger.Warning($"{ProgramId} File: {_extensionPath} Not Exist.");
                return;
            }
            try
            {
                // Type names fall back to defaults when left null. For C:\P\x.exe the command
                // becomes "C:\P\x.exe" -f "%1", where the shell substitutes the opened file's path
                // for %1.
                var programHandler = new RegisterProgramHandler(ProgramId)
                {
                    TypeName = ProgramTypeName ?? "EasiNote Extension",
                    // 此处写入值为注册表文件描述字段
                    FriendlyTypeName = ProgramFriendlyTypeName ?? "希沃白板插件",
                    Operation = "open",
                    Command = "\"" + _extensionPath + "\" -f \"%1\"",
                };
                programHandler.WriteToCurrentUser();
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Fail When Register Program {ProgramId}");
            }
        }
    }
}
