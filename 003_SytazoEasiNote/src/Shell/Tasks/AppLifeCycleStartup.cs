/*
 * Creates the main-window lifecycle and the app lifecycle with the start mode from the command
 * line. It registers them in the container and builds the shell state manager, after
 * ContainerStartup and before ENApiStartup.
 */
using System;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Business.Shell.StateManager;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.ShellCore;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 初始化应用程序生命周期管理器
    /// </summary>
    [StartupTask(
        BeforeTasks = nameof(ENApiStartup), 
        AfterTasks = nameof(ContainerStartup), // 必须在依赖注入容器初始化之后初始化
        CriticalLevel = StartupCriticalLevel.SpecificLevel
    )]
    internal sealed class AppLifeCycleStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // Enum.Parse throws if the start-mode string does not name an AppMode member.
            var mode = (AppMode)Enum.Parse(typeof(AppMode), EN.CommandOptions.GetStartMode());
            var mainWindowLifeCycle = new AppMainWindowLifeCycle();
            // Each lambda returns the captured instance, so every lookup shares one object.
            // IAppLifeCycle and IAppWorkflow both resolve to the same appLifeCycle.
            Container.Current.Set<IShellMainWindowLifeCycle>(() => mainWindowLifeCycle);
            var appLifeCycle = new AppLifeCycle(mainWindowLifeCycle) { CurrentMode = mode };
            Container.Current.Set<IAppLifeCycle>(() => appLifeCycle);
            Container.Current.Set<IAppWorkflow>(() => appLifeCycle);
            // The value is read back from the container, so the static helper gets the registered
            // instance.
            EN.ENStaticInfoHelper.SetAppLifeCycle(Container.Current.Get<IAppLifeCycle>());
            ShellStateManagerBuilder.Build();

            return CompletedTask;
        }
    }
}
