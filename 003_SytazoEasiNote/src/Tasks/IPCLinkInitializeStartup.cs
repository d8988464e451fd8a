/*
 * Registers the user configurator and builds the IPC link providers into a shared
 * EasiClientInfoBuilder, ahead of the ENApiStartup task. In shell mode, after Build has run, the
 * shell link provider's client id is copied back into that same builder. In cloud mode a
 * dispatcher callback is queued that hooks application exit, so the cloud IPC server is stopped
 * when the process shuts down.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.DuplexInstance.EasiServerIpc.ClientManage;
using Sytazo.EasiNote.Business.Foundation.IPCLinks;
using Sytazo.EasiNote.IPCLinks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;


namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.ENIpcInit | StartupCategory.Essential, BeforeTasks = "ENApiStartup",
        AfterTaskList = new[] { TaskNames_ENBasicInfo, TaskNames_ContainerInit},
        CriticalLevel = StartupCriticalLevel.Exception)]
    internal sealed class IPCLinkInitializeStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IUserConfigurator>(() => new UserConfigurator());

            EasiClientInfoBuilder builder = new EasiClientInfoBuilder();
            IPCLinkProviderFactory.Build(new IPCLinkEnvironment(), builder);
            if (EN.CommandOptions.IsShell)
            {
                builder.ClientId = IPCLinkProviderFactory.ShellLinkProvider.ClientId;
            }
            if (EN.CommandOptions.IsCloud)
            {
                // The exit hook is queued at Background priority and not awaited. RunAsync
                // therefore returns its completed task before the handler is attached.
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    Application.Current.Exit += (sender, args) =>
                    {
                        try
                        {
                            // 退出时停止云端的 IPC 服务。
                            IPCLinkProviderFactory.CloudLinkProvider.StopServer();
                        }
                        catch (Exception e)
                        {
                            // Exceptions from StopServer are logged and not rethrown, so a failure
                            // here does not escape the Exit event handler.
                            Log.Error(e);
                        }
                    };
                }, DispatcherPriority.Background);
            }

            return StartupTask.CompletedTask;
        }
    }
}
