/*
 * Runs debugging helpers during startup once the main window exists. RunAsync always starts the
 * web presentation page debug hook. Only when the custom mode option is "debug" (any case) does it
 * go on to HandlerDebugTask, which opens the courseware named by the courseware id option. That id
 * can be a local .pptx path, which is imported, the word "latest", which opens the most recently
 * updated local courseware, or otherwise a remote courseware id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Courseware.Cloud.Models;
using Sytazo.EasiNote.Business.Courseware.CoursewareOpen.Shell;
using Sytazo.EasiNote.Business.PictureElements;
using Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationPage;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.Windows.Threading;

namespace Sytazo.EasiNote.Shell.Tasks;

/// <summary>
/// 调试模式任务
/// </summary>
[StartupTask
(
    Categories = StartupCategory.Domain,
    CriticalLevel = StartupCriticalLevel.Exception,
    BeforeTasks = "StartupCompleted",
    AfterTasks = "MainWindow"
)]
internal sealed class DebugTaskStartup : StartupTask
{
    protected override async Task RunAsync(IStartupContext context)
    {
        WebPresentationPageElement.StartDebug();

        if (string.Equals(EN.CommandOptions.CustomMode, "debug", StringComparison.OrdinalIgnoreCase))
        {
            await HandlerDebugTask().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Calls to this method are removed at compile time unless DEBUG is defined; on the UI
    /// dispatcher it loads each listed resource and discards the result.
    /// </summary>
    [Conditional("DEBUG")]
    private void CheckStorageResource()
    {
        Debug.Assert(Application.Current != null);
        Application.Current.Dispatcher.InvokeAsync
        (
            () =>
            {
                // i runs from 1 to 9, giving bg01.jpg through bg09.jpg.
                for (int i = 1; i < 10; i++)
                {
                    Uri u = new($"pack://application:,,,/EasiNote.Extension;component/Subject/Chinese/ClassicalWorks/ClassicalWorksResource/Image/bg0{i}.jpg");
                    _ = Application.GetResourceStream(u);
                }

                Application.GetResourceStream(new Uri("pack://application:,,,/EasiNote.Resources;component/Data/VelsatecEnglishHandwriting.ttf"));
                _ = PicturePlaceHolderManager.GetPicturePlaceHolderFile();
            }
        );
    }

    private async Task HandlerDebugTask()
    {
        string? coursewareId = EN.CommandOptions.CoursewareId;
        // Nothing is opened without a courseware id and a signed-in account.
        if (string.IsNullOrWhiteSpace(coursewareId))
        {
            return;
        }

        if (!EN.Account.IsAuth)
        {
            return;
        }

        // An existing file path takes priority over the other meanings; only a .pptx (any case) is
        // imported, and any other existing file ends the task.
        if (File.Exists(coursewareId))
        {
            if (string.Equals(Path.GetExtension(coursewareId), ".pptx", StringComparison.OrdinalIgnoreCase))
            {
                Debug.Assert(Application.Current != null);

                // The import runs on the UI dispatcher with the import notifier turned off.
                await Application.Current.Dispatcher.InvokeAsync
                (
                    async () =>
                    {
                        await FileImport.ImportPptOrPptxAsync(coursewareId, fileImportNotifier: false);
                    }
                );
            }

            return;
        }

        if (string.Equals(coursewareId, "latest", StringComparison.OrdinalIgnoreCase))
        {
            // 打开最后一个课件
            IList<CoursewareStorage.Models.Common.LocalCoursewareEntry> entries = await Container.Current.Get<CoursewareStorage.ICoursewareCache>().GetCoursewareEntriesAsync();
            // Group entries are skipped and the newest by UpdateTime is chosen; an empty cache
            // ends the task.
            CoursewareStorage.Models.Common.LocalCoursewareEntry? courseware = entries
                .Where(x => !x.IsGroup)
                .OrderByDescending(c => c.UpdateTime)
                .FirstOrDefault();

            if (courseware is null)
            {
                return;
            }

            Debug.Assert(Application.Current != null);
            // Switches to the UI thread before building the open handler for the local entry.
            await ThreadSwitcher.ResumeForegroundAsync(Application.Current.Dispatcher);
            var controller = new ShellCoursewareDownloadAndOpenHandler(new CoursewareOpenArgument()
            {
                CoursewareId = courseware.LocalId
            });
            await controller.OpenCloudCourseware().ConfigureAwait(false);
        }
        else
        {
            // Any other id is treated as a remote courseware id and opened from the cloud.
            var controller = new ShellCoursewareDownloadAndOpenHandler(new CoursewareOpenArgument()
            {
                CoursewareRemoteId = coursewareId
            });
            await controller.OpenCloudCourseware().ConfigureAwait(false);
        }
    }
}
