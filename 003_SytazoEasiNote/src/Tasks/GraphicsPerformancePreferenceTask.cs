/*
 * Startup task that, on Windows and when the executable path is known, writes a per-executable GPU
 * preference under the current user's DirectX UserGpuPreferences key.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Win32;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// Windows 的图形性能首选项：本程序没有设置时，设为使用高性能显卡
/// </summary>
[StartupTask(Categories = StartupCategory.Api, AfterTasks = "CoreUI", BeforeTasks = "LaunchStartup")]
internal sealed class GraphicsPerformancePreferenceTask : StartupTask
{
    private const string GpuPreferencesKey = @"Software\Microsoft\DirectX\UserGpuPreferences";

    protected override Task RunAsync(IStartupContext context)
    {
        if (OperatingSystem.IsWindows() && Environment.ProcessPath is { } exe)
        {
            using var key = Registry.CurrentUser.CreateSubKey(GpuPreferencesKey);
            // Written only when absent, so any existing entry for this executable path is kept.
            if (key.GetValue(exe) is null)
            {
                key.SetValue(exe, "GpuPreference=2;");
            }
        }

        return CompletedTask;
    }
}
