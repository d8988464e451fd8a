/*
 * On the ProlongedTaskService custom startup mode, starts the cloud slide-taking service through
 * CloudTakeSlideServiceFactory.StartSlideService, passing false, then returns
 * StartupModeContext.Continue as it does when the mode does not match.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.SlideTake.InnerUse.TakeService.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode ProlongedTaskService：作为长时任务（云端截图）服务运行
    /// </summary>
    internal class ProlongedTaskServiceModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("ProlongedTaskService"))
            {
                CloudTakeSlideServiceFactory.StartSlideService(false);
            }

            return StartupModeContext.Continue;
        }
    }
}
