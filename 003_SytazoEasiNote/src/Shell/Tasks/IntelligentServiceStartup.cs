/*
 * Creates a computing-device detector, an intelligent recognition provider and an ink
 * beautification provider, and registers each in the shared container as a startup task declared
 * to run after AccountServiceStartup and before CoreUI.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Extensions.InkBeautification;
using Sytazo.EasiNote.Extensions.IntelligentRecognition;
using Sytazo.EasiNote.Hardware.ComputingDevice;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks;

/// <summary>
///  智能服务相关模块启动任务
/// </summary>
[StartupTask(Categories = StartupCategory.InitThirdPart | StartupCategory.Ui | StartupCategory.DataLoad,
    CriticalLevel = StartupCriticalLevel.NormalTask, BeforeTasks = "CoreUI", AfterTasks = "AccountServiceStartup")]
internal class IntelligentServiceStartup : StartupTask
{
    /// <inheritdoc />
    protected override Task RunAsync(IStartupContext context)
    {
        var detector = new Business.Hardware.ComputingDevice.ComputingDeviceDetector();
        // The factory returns the captured instance, so every resolution through this registration
        // yields the same detector object.
        Container.Current.Set<IComputingDeviceDetector>(() => detector);

        var intelligentRecognition = new IntelligentRecognitionProvider();
        Container.Current.Set<IIntelligentRecognitionProvider>(() => intelligentRecognition);

        var inkBeautificationProvider = new InkBeautificationProvider();
        Container.Current.Set<IInkBeautificationProvider>(() => inkBeautificationProvider);

        // All three registrations are finished before the base task result is returned.
        return base.RunAsync(context);
    }
}
