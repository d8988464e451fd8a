/*
 * Looks for arial.ttf in the system fonts folder after culture set-up. When the file is absent,
 * the task logs a warning and reports it.
 */
using System;
using System.IO;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 系统缺少 Arial 字体时 WPF 的文字会排错：发现缺少时记录并上报
/// </summary>
[StartupTask(Categories = StartupCategory.Api, AfterTasks = "CultureStartup", BeforeTasks = "StartupCompleted")]
internal sealed class ArialFontBugTask : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        var fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
        // GetFolderPath returns an empty string when the folder is unavailable. The length check
        // then skips the test instead of probing a relative path.
        if (fonts.Length > 0 && !File.Exists(Path.Combine(fonts, "arial.ttf")))
        {
            Log.Warn($"[ArialFont] arial.ttf is missing from {fonts}.");
            // The report is skipped when CollectionEs is null, but the warning above is still
            // logged.
            EN.CollectionEs?.Business.Report("Font", "Arial_Missing", "", ErrorLevel.Error, fonts);
        }

        return CompletedTask;
    }
}
