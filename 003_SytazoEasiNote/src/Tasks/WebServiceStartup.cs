/*
 * Startup task that sets up networking for the app. It chooses between a fixed proxy from config
 * and a dynamic Windows proxy that starts after a delay, and can turn off IPv6. It then registers
 * host-backup, HTTP DNS, HTTP client and upload services as factories in Container.Current.
 * Registrations that depend on each other resolve those dependencies from the container when their
 * factories run, not at registration.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils;
using Sytazo.EasiNote.Business.Web.HostBackup;
using Sytazo.EasiNote.Foundation;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Web.HostBackup;
using Sytazo.EasiNote.Web.HttpClientFactories;
using Sytazo.IO;
using Sytazo.Net;
using Sytazo.Net.Http.HostBackup;
using Sytazo.Net.HttpDns;
using Sytazo.Net.HttpServices;
using Sytazo.Net.HttpServices.HostBackup;
using Sytazo.Net.WebServices;
using Sytazo.Net.WebServices.CStoreUpload;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// Declares its startup category, its ordering relative to the named tasks, and Crash as its
    /// critical level.
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.StartupThird,
        BeforeTaskList = new[] { "AccountServiceStartup" },
        AfterTaskList = new[] { nameof(ENBasicInfoStartup), nameof(IPCLinkInitializeStartup) },
        CriticalLevel = StartupCriticalLevel.Crash)]
    class WebServiceStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // The string compare is exact, so only "False" selects a fixed proxy; any other value,
            // including a missing key, takes the dynamic proxy branch.
            if (context.Configs.Default[ "WebProxy.EnableDynamicHttpWindowsProxy" ] == "False")
            {
                var proxyUrl = context.Configs.Default[ "WebProxy.ProxyUrl" ];
                if (proxyUrl is not "")
                {
                    HttpClient.DefaultProxy = new WebProxy(new Uri(proxyUrl));
                }
            }
            else
            {
                var dynamicHttpWindowsProxy = new DynamicHttpWindowsProxy();
                HttpClient.DefaultProxy = dynamicHttpWindowsProxy;
                // Not awaited: StartDynamicProxy is async void, so RunAsync carries on at once
                // while the proxy starts later.
                StartDynamicProxy(dynamicHttpWindowsProxy);
            }

            if (context.Configs.Default[ "Net.DisableIPv6" ] == "True")
            {
                // Only the exact string "True" sets the .NET switch that turns off IPv6 in
                // System.Net.
                AppContext.SetSwitch("System.Net.DisableIPv6", true);
            }

            // One dispatcher instance serves as both the host-backup dispatcher and the HTTP
            // service host-backup filter.
            var handlerDispatcher = new HostBackupHandlerDispatcher();
            HttpRequestHostBackupFactory.EasiNoteHostBackupDispatcher = handlerDispatcher;
            HttpRequestHostBackupFactory.EasiNoteHttpServiceHostBackupFilter = handlerDispatcher;

            Container.Current.Set<IHttpRequestHostBackupFactory>(() => new HttpRequestHostBackupFactory());

            Container.Current.Set<HttpDnsService>(() =>
                new HttpDnsService(new HttpDnsOptions
                {
                    DeviceId = DeviceMD5Helper.DeviceCodeMd5,
                    AppName = "en-en5-windows",
                    AccessKey = "YOUR_ACCESS_KEY",
                    Secret = "YOUR_SECRET",
                    MonitorApiKey = "YOUR_MONITOR_API_KEY"
                }));
            Container.Current.Set<HttpDnsConnector>(() =>
            {
                var httpClientFactoryConfiguration = EN.AppConfigs.Of<HttpClientFactory.HttpClientFactoryConfiguration>();
                // Gets HttpDnsService from the container when this factory runs. The configuration
                // flags are inverted or copied: NotUseHttpDns true turns HTTP DNS off.
                var connector = new HttpDnsConnector(Container.Current.Get<HttpDnsService>())
                {
                    EnableHttpDns = !httpClientFactoryConfiguration.NotUseHttpDns,
                    EnableHappyEyeballs = httpClientFactoryConfiguration.UseHappyEyeballs,
                };
                connector.Error += (_, error) =>
                {
                    // Connector errors are only logged as warnings with operation, domain and
                    // gateway; they are not rethrown here.
                    Log.Warn($"[HTTPDNS] {error.Operation} Domain={error.Domain} Gateway={error.Gateway}", error.Exception);
                };
                return connector;
            });
            Container.Current.Set<IHttpClientFactory>(() => new HttpClientFactory());
            // IHttpClientProvider resolves to whatever the IHttpClientFactory registration
            // returns.
            Container.Current.Set<IHttpClientProvider>(() => Container.Current.Get<IHttpClientFactory>());

            Container.Current.Set<CStoreUploadService>(() => new CStoreUploadService(new WebService(HttpRequestHostBackupFactory.BuildSettingsWithHostBackup()))
            {
                UploadHttpClient = Container.Current.Get<IHttpClientFactory>().GetHttpClient(),
            });

            // Every registration above is synchronous, so a completed task is returned.
            return CompletedTask;
        }

        private static async void StartDynamicProxy(DynamicHttpWindowsProxy dynamicHttpWindowsProxy)
        {
            try
            {
                // Waits 15 seconds before starting the dynamic proxy. Until then it is already
                // HttpClient.DefaultProxy but not started.
                await Task.Delay(TimeSpan.FromSeconds(15));

                dynamicHttpWindowsProxy.Start();
            }
            catch (OutOfMemoryException)
            {
            }
            catch (Exception e)
            {
                // Other exceptions are reported, since an async void method has no caller to
                // observe them; OutOfMemoryException is caught and dropped.
                EN.CollectionEs.UnhandledReporter.ReportAsyncVoidException(e, nameof(StartDynamicProxy));
            }
        }
    }
}
