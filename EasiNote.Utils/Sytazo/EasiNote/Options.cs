/*
 * Holds the parsed start-up options and works out the start modes from them. IsCloud is just the
 * negation of IsShell, so a command line without --Shell starts Cloud. GetStartMode accepts the
 * first StartupModes entry only if it is valid for this process; in Cloud, ["CloudOnly"] gives
 * "CloudOnly", while ["Foo"] or no modes give "Edit". In Shell, the entry must be an AppMode name.
 * GetSubMode takes the second entry, so ["Edit","Desktop"] gives "Desktop" and ["Edit"] gives "".
 * GetStartupCategory ignores IsShell and compares with exact case, so "ControlPanel" maps to
 * Display, while "edit" falls back to defaultValue.
 */
using System.Collections.Generic;
using System.Linq;
using Sytazo.Cli;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的启动参数，由 <see cref="OptionBuilder"/> 从命令行解析："--名称 值"，开关选项不带值
    /// </summary>
    public class Options
    {
        /// <summary>
        /// 是否作为编辑/授课进程（Shell）启动；否则是云端（托盘）进程
        /// </summary>
        [Option("Shell")]
        public bool IsShell { get; set; }

        /// <summary>
        /// 是否作为云端（托盘）进程启动
        /// </summary>
        public bool IsCloud => !IsShell;

        /// <summary>
        /// 启动模式：第一个是主模式（Edit、Display、CloudOnly），第二个是子模式（Desktop、PushAndPullBlackboard）
        /// </summary>
        [Option("StartupModes")]
        public IReadOnlyList<string>? StartupModes { get; set; }

        /// <summary>
        /// 静默启动：不显示界面，不打开文件
        /// </summary>
        [Option("Silence")]
        public bool IsSilence { get; set; }

        /// <summary>
        /// 退出正在运行的程序
        /// </summary>
        [Option("SafeExit")]
        public bool SafeExit { get; set; }

        /// <summary>
        /// 要打开的文件：第一个选项之前的值
        /// </summary>
        [Value(0)]
        public string? FilePath { get; set; }

        [Option("CustomMode")]
        public string? CustomMode { get; set; }

        [Option("ExtensionCommand")]
        public string? ExtensionCommand { get; set; }

        [Option("ExtensionCommandParams")]
        public string? ExtensionCommandParams { get; set; }

        [Option("CoursewareId")]
        public string? CoursewareId { get; set; }

        [Option("CoursewareVersion")]
        public string? CoursewareVersion { get; set; }

        /// <summary>
        /// Like every other argument, this value stays in OriginArgs and so appears in the ToString
        /// output.
        /// </summary>
        [Option("UserToken")]
        public string? UserToken { get; set; }

        [Option("ThirdToken")]
        public string? ThirdToken { get; set; }

        /// <summary>
        /// 要求的最低版本号（整数，见 AppInfoExtension.GetAppVersionKey）
        /// </summary>
        [Option("MinVersion")]
        public string? MinVersion { get; set; }

        /// <summary>
        /// 界面语言，如 zh-CHS
        /// </summary>
        [Option("Language")]
        public string? Language { get; set; }

        /// <summary>
        /// 加载程序目录下 Localizations 文件夹中的语言文件
        /// </summary>
        [Option("LoadCustomLanguageFile")]
        public bool LoadCustomLanguageFile { get; set; }

        /// <summary>
        /// 主窗口的位置；"Outside" 时在屏幕外不可见地显示
        /// </summary>
        [Option("Placement")]
        public string? Placement { get; set; }

        [Option("DesktopSubMode")]
        public string? DesktopSubMode { get; set; }

        [Option("DisplayWindowInitMonitorInfo")]
        public string? DisplayWindowInitMonitorInfo { get; set; }

        /// <summary>
        /// 启动会话，由启动此进程的程序传入
        /// </summary>
        [Option("StartupSession")]
        public string? StartupSession { get; set; }

        /// <summary>
        /// 原始的命令行参数
        /// </summary>
        public string[] OriginArgs { get; set; } = new string[0];

        /// <summary>
        /// 主模式；没有指定或不认识时为 "Edit"（Shell 认识 <see cref="AppMode"/> 的名称，Cloud 认识 Edit、Display、CloudOnly）
        /// </summary>
        public string GetStartMode() => StartupModes?.FirstOrDefault() is { } mode
            && (IsShell ? System.Enum.IsDefined(typeof(AppMode), mode) : mode is "Display" or "CloudOnly") ? mode : "Edit";

        /// <summary>
        /// 子模式；没有指定时为 ""
        /// </summary>
        public string GetSubMode() => StartupModes?.Skip(1).FirstOrDefault() ?? string.Empty;

        /// <summary>
        /// 主模式对应的启动类别（Edit 或 Display，ControlPanel 启动后进入授课）；没有指定或不是这些时为 <paramref name="defaultValue"/>
        /// </summary>
        public StartupCategory GetStartupCategory(StartupCategory defaultValue) =>
            StartupModes?.FirstOrDefault() is "Edit" ? StartupCategory.Edit
            : StartupModes?.FirstOrDefault() is "Display" or "ControlPanel" ? StartupCategory.Display
            : defaultValue;

        /// <summary>
        /// Joins the arguments with single spaces and adds no quotes, so an argument that contains
        /// a space cannot be told apart from two arguments in the result.
        /// </summary>
        public override string ToString() => string.Join(" ", OriginArgs);
    }
}
