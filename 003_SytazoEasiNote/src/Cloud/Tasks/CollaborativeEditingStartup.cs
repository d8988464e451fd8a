/*
 * Starts the collaborative courseware conversion worker between Foundation and CoreUI, but only
 * when the collaboration feature is enabled.
 */
using Sytazo.EasiNote.Business.Collaborations;
using Sytazo.EasiNote.Business.Collaborations.Procedure.Convert.CooperationWorkers;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 协同编辑可用时，Cloud 接受协同课件的转换任务
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.Middle, AfterTasks = "Foundation", BeforeTasks = "CoreUI")]
internal sealed class CollaborativeEditingStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // The flag is checked once, here; when it is off, the task completes without starting
        // anything.
        if (CollaborationFeatureHelper.IsEnable)
        {
            CollaborationConvertCooTaskInitializer.Run();
        }

        return CompletedTask;
    }
}
