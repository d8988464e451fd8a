/*
 * Startup step that runs after Foundation and before UI, handing the assemblies that hold the
 * application's UI items to the container's IUIItemManager.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Activity;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Cloud.Tasks;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using System.Reflection;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// 导出 UI 项的启动任务。
    /// </summary>
    [StartupTask(Categories = StartupCategory.CrossUI,
        AfterTasks = "Foundation", BeforeTasks = "UI", CriticalLevel = StartupCriticalLevel.Mandatory,
        Scheduler = StartupScheduler.ForegroundExecutor)]
    public class UIItemExportStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // Each assembly is reached through a type it contains: the program, business, UI,
            // extension, activity and CrossUIStartup assemblies. Only these are passed to
            // FindFrom.
            var assemblies = new[]
            {
                typeof(Program).Assembly,
                typeof(BusinessContainerExporter).Assembly,
                typeof(UIContainerExporter).Assembly,
                typeof(ExtensionContainerExporter).Assembly,
                typeof(ActivityContainerExporter).Assembly,
                typeof(CrossUIStartup).Assembly,
            };
            Container.Current.Get<IUIItemManager>().FindFrom(assemblies);
            return base.RunAsync(context);
        }
    }
}
