/*
 * Ensures the app center cache folder exists, between the Foundation and UI nodes.
 */
using System.IO;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 应用中心：准备其缓存文件夹（应用与托管工具的包下载到这里）
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "Foundation", BeforeTasks = "UI")]
internal sealed class AppCenterStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // Succeeds if the folder already exists, and creates any missing parent folders.
        Directory.CreateDirectory(EN.Path.AppCenterCacheFolder);
        return CompletedTask;
    }
}
