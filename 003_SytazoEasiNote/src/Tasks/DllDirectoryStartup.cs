/*
 * Startup task that, on Windows, points the process's DLL search directory at
 * AppContext.BaseDirectory through the Win32 SetDllDirectory call, which also drops the current
 * directory from the native library search order.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 本地库从程序所在的文件夹加载，与启动时的当前文件夹（如双击课件时为课件所在的文件夹）无关
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "ENApiStartup")]
internal sealed class DllDirectoryStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        if (OperatingSystem.IsWindows())
        {
            SetDllDirectory(AppContext.BaseDirectory);
        }

        return CompletedTask;
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool SetDllDirectory(string path);
}
