/*
 * Builds the view model provider from the business view models and UI views and makes it current.
 * It then registers profile view models for the running mode: the client profile and user shape
 * view models in shell mode, the cloud profile view model otherwise. Runs after Foundation and
 * before LaunchStartup.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Interface;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using Sytazo.Escort;

using static Sytazo.EasiNote.EN;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// 初始化 <see cref='ViewModelProvider'/>的内容。
    /// </summary>
    [StartupTask(Categories = StartupCategory.CrossUI,
                 AfterTasks = "Foundation",
                 BeforeTasks = "LaunchStartup",
                 CriticalLevel = StartupCriticalLevel.Critical)]
    internal sealed class ViewModelStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            var provider = new ViewModelProvider(Business.MvvmCollector.ViewModels, UI.MvvmCollector.Views);
            ViewModelProvider.Current = provider;
            if (CommandOptions.IsShell)
            {
                // The lambda defers the provider lookup until the interface is resolved.
                Container.Current.Set<IClientUserProfileViewModel>(() => provider.Get<ClientUserProfileViewModel>()!); //客户端个人信息vm
                var userShapeViewModel = new UserShapeViewModel();
                // The single instance created here is returned on every resolution.
                Container.Current.Set<IUserShapeViewModel>(() => userShapeViewModel); //用户自定义形状vm
            }
            else
            {
                Container.Current.Set<ICloudUserProfileViewModel>(() => provider.Get<CloudUserProfileViewModel>()!); //云平台个人信息vm
            }

            return CompletedTask;
        }
    }
}
