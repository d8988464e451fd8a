/*
 * This startup task runs for both Display and Edit. It builds the account system and hands
 * RuntimeIdentityFactory.Provider to the edition helper and the training edition helper. It then
 * initialises the feature entries. The attribute orders it after the basic-info, configuration,
 * IPC-link and AppLifeCycleStartup tasks and before AssemblyApiStartup.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Account;
using Sytazo.EasiNote.Business.Courseware.Cloud.DocOpenPerformance;
using Sytazo.EasiNote.Business.FeatureEntry;
using Sytazo.EasiNote.Business.Shell.StateManager;
using Sytazo.EasiNote.Development;
using Sytazo.EasiNote.Extensions.AITools;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.UI.ShellCore;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Account;
using Sytazo.EasiNote.Account.Auth;
using Sytazo.EasiNote.Account.RuntimeIdentity;
using Sytazo.EasiNote.Customs.Training;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 帐户业务相关的启动任务。应该只负责初始配置帐户业务相关组件。
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.Display | StartupCategory.Edit,
        CriticalLevel = StartupCriticalLevel.SpecificLevel,
        BeforeTasks = nameof(AssemblyApiStartup),
        AfterTaskList = new[]
        {
            "ENBasicInfoStartup",
            "ConfigurationStartup",
            "IPCLinkInitializeStartup",
            nameof(AppLifeCycleStartup)
        }
    )]
    internal sealed class AccountServiceStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // AccountSystemBuilder.Build runs before RuntimeIdentityFactory.Provider is read on
            // the next two lines.
            AccountSystemBuilder.Build();
            EnEditionHelper.Instance.SetRuntimeIdentityModeProvider(RuntimeIdentityFactory.Provider);
            TrainingEditionHelper.SetTrainingEditionProvider(RuntimeIdentityFactory.Provider);
            FeatureEntryFactory.Init();

            // All the work runs synchronously, so the task is already complete.
            return CompletedTask;
        }
    }
}
