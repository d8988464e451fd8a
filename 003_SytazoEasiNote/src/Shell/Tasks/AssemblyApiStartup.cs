/*
 * Runs ExportDependencies on the business, UI, activity and extension container exporters, one
 * after another. The attribute places it after ENApiStartup and before Foundation.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Activity;
using Sytazo.EasiNote.UI;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 依赖注入容器初始化
    /// </summary>
    [StartupTask(
        BeforeTasks = nameof(Foundation),
        AfterTasks = nameof(ENApiStartup),
        CriticalLevel = StartupCriticalLevel.SpecificLevel
    )]
    internal class AssemblyApiStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            var businessContainerExporter = new BusinessContainerExporter();
            businessContainerExporter.ExportDependencies();
            var uiContainerExporter = new UIContainerExporter();
            uiContainerExporter.ExportDependencies();
            var activityContainerExporter = new ActivityContainerExporter();
            activityContainerExporter.ExportDependencies();
            var extensionContainerExporter = new ExtensionContainerExporter();
            extensionContainerExporter.ExportDependencies();
            // Every export runs synchronously, so nothing is left pending when this returns.
            return CompletedTask;
        }
    }
}
