/*
 * Registers the activation authorization services and wires activation status messages over IPC.
 * The activate mode decides both the auth filter id passed to AuthFactory and which
 * IActivateAuthFilter implementation is registered. In shell mode it listens for status broadcasts
 * and applies them locally. Otherwise it listens for status changes, applies them, and
 * rebroadcasts them under the name the shell side listens for.
 */
using System;
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Business.AuthWatermarks;
using Sytazo.EasiNote.Business.AuthWatermarks.Impl;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.AuthWatermarks;
using Sytazo.IPC.Network;

using EasiNote.RemoteObject;
using EasiNote.RemoteObject.Auth;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// 软件激活授权只能放在此任务中完成初始化，其他地方属于【越权】使用。
    /// </summary>
    [StartupTask(Categories = StartupCategory.Essential | StartupCategory.AuthorizationVerificationOnStartup,
        BeforeTasks = TaskNames_UserInterface, AfterTasks = "ENApi;AccountService",
        AfterTaskList = new []{ "ENApiStartup", "AccountServiceStartup"},
        CriticalLevel = StartupCriticalLevel.Exception)]
    internal class SoftwareAuthStartup: StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // The activate mode for the auth filter id is read inside the factory when it runs.
            // The filter choice below reads the mode immediately, while this task runs.
            Container.Current.Set<IAuth>(() =>
            {
                var authFuncPfId = FeatureEntryControllerFactory.EasiNoteFunctionEntryController.SoftwareActivateMode == ActivateMode.HasAccountSystem
                    ? "SWAuthClientCalnelioNote"  // 市州用的授权过滤器。
                    : "SWAuthClientEasiNoteEdu5";  // 简易白板用的授权过滤器。 
                return AuthFactory.GetAuth(authFuncPfId, "01");  // 获取激活授权的授权模块对象。
            });

            if (FeatureEntryControllerFactory.EasiNoteFunctionEntryController.SoftwareActivateMode
                == ActivateMode.HasAccountSystem)
            {
                // The account-system filter is created once here, and its factory returns that
                // same instance. The other branch creates a new filter on each factory call.
                var watermarkProvider = new CalnelioActivateAuthFilter();
                Container.Current.Set<IActivateAuthFilter>(() => watermarkProvider);
            }
            else
            {
                Container.Current.Set<IActivateAuthFilter>(() => new EasiNoteActivateAuthFilter());
            }

            Container.Current.Set<IActivateAuthUserService>(() => new ActivateAuthUserService());

            if (EN.CommandOptions.IsShell)
            {
                // This name matches the one OnStatusChangedUnderCloud broadcasts, so a status
                // change received by the server is applied by the shell clients' filters too.
                ClientProxy.Instance.AddProcessor("BroadcastSoftwareActivateStatusChanged", OnStatusChangedUnderShell);
            }
            else
            {
                ServerProxy.Instance.AddProcessor("SoftwareActivateStatusChanged", OnStatusChangedUnderCloud);
            }

            return base.RunAsync(context);
        }

        private void OnStatusChangedUnderCloud(Message obj)
        {
            // Content that does not parse is ignored. Enum.TryParse also accepts numeric strings,
            // including values with no named member.
            if (Enum.TryParse(obj.Content, out ActivationResult activationResult))
            {
                // 发生于云端，重设云端状态并广播给所有 Shell 用户。
                Container.Current.Get<IActivateAuthFilter>().RaiseActivationResultChangedFromIpc(activationResult);
                ServerProxy.Instance.Broadcast("BroadcastSoftwareActivateStatusChanged", activationResult);
            }
        }

        private void OnStatusChangedUnderShell(Message obj)
        {
            if (Enum.TryParse(obj.Content, out ActivationResult activationResult))
            {
                // 发生于云端，广播而来，重设 Shell 状态。
                Container.Current.Get<IActivateAuthFilter>().RaiseActivationResultChangedFromIpc(activationResult);
            }
        }
    }
}
