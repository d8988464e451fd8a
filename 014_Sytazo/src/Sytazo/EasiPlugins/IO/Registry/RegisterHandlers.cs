/*
 * Writes Windows file-association entries under HKEY_CURRENT_USER\Software\Classes. One class
 * registers a file extension with its default program ID and optional content and perceived types.
 * The other registers a program ID with its type names and an optional shell command. Nothing is
 * written until WriteToCurrentUser is called.
 */
using Microsoft.Win32;

namespace Sytazo.EasiPlugins.IO.Registry
{
    /// <summary>
    /// 在当前用户的 Software\Classes 下登记一种文件扩展名。
    /// </summary>
    internal class RegisterFileExtensionHandler
    {
        private readonly string _fileExtension;

        public RegisterFileExtensionHandler(string fileExtension)
        {
            _fileExtension = fileExtension;
        }

        public string? ContentType { get; set; }

        public string? PerceivedType { get; set; }

        /// <summary>
        /// 默认用来打开此类文件的程序 ID。
        /// </summary>
        public string? DefaultProgramId { get; set; }

        public void WriteToCurrentUser()
        {
            using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{_fileExtension}");
            // CreateSubKey opens the key if it exists; the default value is always written, as an
            // empty string when no program ID is set, while null optional values are skipped and
            // any earlier value stays in place.
            key.SetValue(string.Empty, DefaultProgramId ?? string.Empty);
            if (ContentType != null) key.SetValue("Content Type", ContentType);
            if (PerceivedType != null) key.SetValue("PerceivedType", PerceivedType);
        }
    }

    /// <summary>
    /// 在当前用户的 Software\Classes 下登记一个程序 ID 及其打开命令。
    /// </summary>
    internal class RegisterProgramHandler
    {
        private readonly string _programId;

        public RegisterProgramHandler(string programId)
        {
            _programId = programId;
        }

        public string? TypeName { get; set; }

        public string? FriendlyTypeName { get; set; }

        /// <summary>
        /// 命令的动词，如 "open"。
        /// </summary>
        public string? Operation { get; set; }

        public string? Command { get; set; }

        public void WriteToCurrentUser()
        {
            using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{_programId}");
            key.SetValue(string.Empty, TypeName ?? string.Empty);
            if (FriendlyTypeName != null) key.SetValue("FriendlyTypeName", FriendlyTypeName);
            // The command is written only when both verb and command are set; for example
            // Operation open gives the subkey shell\open\command under the program ID key.
            if (Operation != null && Command != null)
            {
                using var command = key.CreateSubKey($@"shell\{Operation}\command");
                command.SetValue(string.Empty, Command);
            }
        }
    }
}
