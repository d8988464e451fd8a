/*
 * Startup task run after AppReady that scans the current process's loaded modules for the file
 * named by NahimicOsdModule and, when it is present, logs a warning and reports it with the
 * module's full path.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 戴尔电脑的 Nahimic 音效屏幕显示会注入窗口并使 WPF 的窗口卡住：发现它已注入时记录并上报，以便提示用户关闭它
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, AfterTasks = "AppReady", BeforeTasks = "StartupCompleted")]
internal sealed class FixDellNahimicOSDStartup : StartupTask
{
    internal const string NahimicOsdModule = "NahimicOSD.dll";

    protected override Task RunAsync(IStartupContext context)
    {
        // Process is disposable; using releases its handle when the method ends.
        using var process = Process.GetCurrentProcess();
        // Module names are compared ordinally ignoring case, e.g. nahimicosd.DLL matches.
        var module = process.Modules.Cast<ProcessModule>()
            .FirstOrDefault(m => string.Equals(m.ModuleName, NahimicOsdModule, StringComparison.OrdinalIgnoreCase));
        if (module is not null)
        {
            Log.Warn($"[NahimicOSD] {module.FileName} is injected into this process.");
            EN.CollectionEs?.Business.Report("InjectedDlls", "Nahimic_OSD_Injected", "", ErrorLevel.Business, module.FileName ?? string.Empty);
        }

        return CompletedTask;
    }
}
