/*
 * Replaces the placeholder data collectors with real ones, or with proxies that drop all data,
 * depending on two feature switches. It also hooks account login and logout to start and stop the
 * VIP task module.
 */
using Sytazo.EasiNote.Account.Utils.DataCollection;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.CollectionFakeImpl;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Web.Filters;
using Sytazo.IO;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 埋点上报
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        AfterTasks = "Foundation",
        BeforeTasks = "UI",
        CriticalLevel = StartupCriticalLevel.AbsoluteCritical
    )]
    internal sealed class InfoCollectionStartup : StartupTask
    {
        /// <inheritdoc/>
        /// <remarks>初始化埋点</remarks>
        protected override Task RunAsync(IStartupContext context)
        {
            // 初始化埋点
            if (FeatureEntryControllerFactory.EasiNoteFunctionEntryController.IsEsDataCollectionAvailable)
            {
                // 替换成真实的 Es 埋点器
                EN.CollectionEs = new EsDataCollection();
            }
            else
            {
                // 如果不支持，则仍旧保留引入代理
                Log.Info($"[InfoCollection] 该版本En5不支持Es数据上报，将使用虚假代理屏蔽数据上报。");
                // Installed when ES reporting is not available, so later calls to EN.CollectionEs
                // still have an object to report to.
                EN.CollectionEs = new InvalidEsCollectionProxy();
            }
            
            if (FeatureEntryControllerFactory.EasiNoteFunctionEntryController.IsInfoCollectionAvailable)
            {
                // Assumes that EN.Collection still holds the EmptyInfoCollection placeholder when
                // this task runs; any other type throws an InvalidCastException here.
                var fakeCollection = (EmptyInfoCollection)EN.Collection;
                var fastCollection = new FastInfoCollection();
                // The new collector is installed before the placeholder is flushed. Events raised
                // during the flush therefore go straight to the fast collector rather than to the
                // emptied placeholder.
                EN.Collection = fastCollection;
                fakeCollection.Flush(fastCollection);
                // The cast requires FastInfoCollection to implement IEventReporter. The
                // error-report response filter is added only in this branch.
                DataCollectionFactory.BuildEventReporter((IEventReporter)EN.Collection);
                WebFiltersFactory.AddWebResponseFilter(new ErrorReportCloudResponseFilter());
            }
            else
            {
                Log.Info($"[InfoCollection] 该版本En5不支持埋点数据上报，将使用虚假代理屏蔽数据上报。");
                EN.Collection = new InvalidInfoCollectionProxy();
            }

            ((Sytazo.EasiNote.Account.Auth.Login.IAccountLoginProvider)Sytazo.EasiNote.InternalApi.Account).UserLogoutBeforeAsync += OnUserLogoutBefore;
            ((Sytazo.EasiNote.Account.Auth.Login.IAccountLoginProvider)Sytazo.EasiNote.InternalApi.Account).UserLogined += OnUserLogined;
            return CompletedTask;
        }

        /// <summary>
        /// Gives the VIP task module three seconds to exit before logout continues. A timeout is
        /// logged and swallowed, but any other exception still reaches the logout flow.
        /// </summary>
        private static async Task OnUserLogoutBefore(object sender, EventArgs args)
        {
            try
            {
                await CloudApi.VipTask.ExitVipTaskModule().TimeoutAfter(TimeSpan.FromSeconds(3)).ConfigureAwait(false);
            }
            catch (TimeoutException e)
            {
                Log.Error(nameof(CloudApi.VipTask.ExitVipTaskModule), e);
            }
        }

        /// <summary>
        /// Re-initializes the VIP task module on every successful login.
        /// </summary>
        private static void OnUserLogined(object sender, EventArgs e)
        {
            CloudApi.VipTask.InitialVipTaskModule();
        }
    }
}
