/*
 * Registers, for the current user, a file extension that opens with a given program id, plus that
 * program id's open command. The constructor finds the executable by matching the executing
 * assembly's file name against the configured extension paths. Run writes the extension first and
 * the program second. Each step has its own try, so a failure in one is logged and does not stop
 * the other.
 */
using System;
using System.Linq;
using System.Reflection;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.IO.Registry
{
    using Models;
    using IO = System.IO;

    internal class RegistrySettingHandler
    {
        private readonly ILogger _logger;
        private readonly string _extensionPath;
        public string ProgramId { get; }

        public string FileExtension { get; }
        public string ProgramTypeName { get; set; }

        public string ProgramFriendlyTypeName { get; set; }

        /// <param name="programId">一组关联到注册表的文件名。</param>
        /// <param name="logger">日志记录器。</param>
        public RegistrySettingHandler(string programId, string fileExtension, ILogger logger, ExtensionConfiguration configs)
        {
            _logger = logger;
            ProgramId = programId;

            FileExtension = fileExtension;
            var selfFileName = IO.Path.GetFileName(Assembly.GetExecutingAssembly()
                .Location);
            // Matches on file name only, ignoring case, so a configured "D:\tools\Plugin.exe"
            // matches an assembly named "plugin.exe"; the first match wins.
            var extensionPath = configs.Extension
                .FirstOrDefault(x =>
                    string.Equals(IO.Path.GetFileName(x), selfFileName, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(extensionPath))
            {
                _extensionPath = IO.Path.GetFullPath(extensionPath);
            }
            else
            {
                _logger.Warning("Cannot Get Extension Path By " + selfFileName);
                // An empty path fails the File.Exists check in RegisterProgram, so only the
                // extension gets registered.
                _extensionPath = string.Empty;
            }
        }

        /// <summary>
        ///     执行注册。
        /// </summary>
        public void Run()
        {
            RegisterFileExtension();
            RegisterProgram();
        }

        /// <summary>
        ///     注册扩展名。
        /// </summary>
        private void RegisterFileExtension()
        {
            _logger.Trace("Start Register File Extension " + FileExtension, nameof(RegisterFileExtension));

            try
            {
                // The extension entry points at ProgramId, which RegisterProgram then registers
                // with the command to run.
                var registerFileExtension = new RegisterFileExtensionHandler(FileExtension)
                {
                    ContentType = "application/octet-stream",
                    PerceivedType = "application",
                    DefaultProgramId = ProgramId
                };

                registerFileExtension.WriteToCurrentUser();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Fail When Register File Extension " + FileExtension,
                    nameof(RegisterFileExtension));
            }
        }

        private void RegisterProgram()
        {
            _logger.Trace("Start Register Program " + ProgramId, nameof(RegisterProgram));

            if (!IO.File.Exists(_extensionPath))
            {
                _logger.Warning(ProgramId + " File: " + _extensionPath + " Not Exist.", nameof(RegisterProgram));
                return;
            }

            try
            {
                var registerProgram = new RegisterProgramHandler(ProgramId)
                {
                    TypeName = ProgramTypeName ?? "EasiNote Extension",
                    FriendlyTypeName = ProgramFriendlyTypeName ?? "白板插件",
                    Operation = "open",
                    Command = "\"" + _extensionPath + "\" -f \"%1\""
                };
                registerProgram.WriteToCurrentUser();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Fail When Register Program " + ProgramId, nameof(RegisterProgram));
            }
        }
    }
}
