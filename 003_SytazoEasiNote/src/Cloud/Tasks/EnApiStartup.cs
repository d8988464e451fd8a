/*
 * Registers the application's service factories in Container.Current during startup, so later code
 * can resolve cloud, courseware, download, plugin, UI and storage services by interface.
 * ENApiStartup.RunAsync does all of its work synchronously. It signals AppMonitor, records a long
 * run of factory registrations and hands the courseware group to InitCoursewareService. It then
 * hooks a logout handler and starts feature-entry listening. Most factories construct a new object
 * each time they run, while a few return a local captured at startup or a Lazy value, so several
 * interfaces or callers get one shared object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Account.AccountServices;
using Sytazo.EasiNote.Browser;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Business.Cloud.CoursewareDownload;
using Sytazo.EasiNote.Business.Cloud.MySchool;
using Sytazo.EasiNote.Business.Cloud.MySchool.WebInterface;
using Sytazo.EasiNote.Business.Courseware;
using Sytazo.EasiNote.Business.Courseware.Cloud;
using Sytazo.EasiNote.Business.Courseware.Operations;
using Sytazo.EasiNote.Business.Courseware.RuntimeStatus;
using Sytazo.EasiNote.Business.CoursewareItems;
using Sytazo.EasiNote.Business.CoursewareServer;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload.MicroClass;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload.VelsatecKLite;
using Sytazo.EasiNote.Business.EasiPlugins;
using Sytazo.EasiNote.Business.Foundation.UserPath;
using Sytazo.EasiNote.Business.FeatureEntry;
using Sytazo.EasiNote.Business.Mirror;
using Sytazo.EasiNote.Business.Storage;
using Sytazo.EasiNote.Business.Storage.CloakEnbx;
using Sytazo.EasiNote.Courseware.Download;
using Sytazo.EasiNote.Courseware.RuntimeStatus;
using Sytazo.EasiNote.CoursewareService;
using Sytazo.EasiNote.CoursewareService.CloudService;
using Sytazo.EasiNote.CoursewareService.Communication;
using Sytazo.EasiNote.CoursewareService.CoursewareListSync;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite;
using Sytazo.EasiNote.Document;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Foundation.UserPath;
using Sytazo.EasiNote.CoursewareStorage;
using Sytazo.EasiNote.CoursewareStorage.CommonService;
using Sytazo.EasiNote.Hardware.USB;
using Sytazo.EasiNote.PublicApi;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Storage;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.UI.Cloud;
using Sytazo.EasiNote.UI.Courseware;
using Sytazo.EasiNote.UI.DesktopMode;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Utils.USB;
using Sytazo.EasiNote.Web;
using Sytazo.EasiNote.Web.WebService;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// The attribute marks the task as critical and lists it after the tasks named ENBasicInfoStartup
/// and ConfigurationStartup and before Foundation. That order matters because factories here read
/// EN.Info.
/// </summary>
[StartupTask(Scheduler = StartupScheduler.Inside,
    Categories = StartupCategory.App,
    BeforeTasks = "Foundation",
    AfterTasks = "ENBasicInfoStartup;ConfigurationStartup",
    CriticalLevel = StartupCriticalLevel.Critical)]
public class ENApiStartup : StartupTask
{
    /// <summary>
    /// Nothing here awaits. Every registration is made before the method returns the already
    /// completed task, so the scheduler sees the task finish as soon as it returns.
    /// </summary>
    protected override Task RunAsync(IStartupContext context)
    {
        // Paired with OnEnApiFinished further down. The registrations between the two calls are
        // what the monitor brackets, while the feature-entry listening set up afterwards falls
        // outside.
        AppMonitor.OnEnApiStarting();

        // Registered with no interface type argument, so the factory is stored under the lambda's
        // return type, Sytazo.ConcurrentEventAggregator itself.
        Container.Current.Set(() =>
        {
            return new Sytazo.ConcurrentEventAggregator();
        });

        ServicePointUtility.SetServicePoint();

        Container.Current.Set<IAboutUIProvider>(() =>
        {
            return new AboutUIProvider();
        });


        Container.Current.Set<IClientRenamer>(() =>
        {
            return new ClientCoursewareRenamer();
        });

        Container.Current.Set<IVipTaskCloudProvider>(() =>
        {
            return new VipTaskCloudProviderProxy();
        });

        Container.Current.Set<IENUserPath>(() =>
        {
            // The product family and name are read from EN.Info when the factory runs, not when it
            // is registered, so they reflect whatever EN.Info holds at that moment.
            return new ENCurrentUserPath(EN.Info["ProductFamily"], EN.Info.ProductName);
        });

        Container.Current.Set<IUIItemManager>(() =>
        {
            return new UIItemManagerImpl();
        });

        InitCoursewareService();

        //初始化黑板模式加载页，赋值于各业务组件
        Container.Current.Set(() => new EasNoteLoadingScreen());
        // Both loading-screen interfaces resolve the concrete EasNoteLoadingScreen through the
        // container instead of calling new. Whatever the container yields for that type therefore
        // backs the screen and its progress view alike.
        Container.Current.Set<IENLoadingScreen>(() => Container.Current.Get<EasNoteLoadingScreen>());
        Container.Current.Set<IENLoadingScreenProgress>(() => Container.Current.Get<EasNoteLoadingScreen>());


        Container.Current.Set<INewsMentionService>(() => new NewsMentionService());

        Container.Current.Set<Sytazo.EasiNote.Business.Cloud.IVipTasksStateProvider>(() => new VipTasksStateProvider());

        Container.Current.Set<IMessageDialogGenerator>(() => new MessageDialogGenerator());

        Container.Current.Set<IConditionExecutor>(() => new ConditionExecutor());

        Container.Current.Set<ICoursewareIntegrableProvider>(() =>
        {
            return new CoursewareIntegrableProvider();
        });
        // Unlike the surrounding factories, the cloud resource service is built right away and
        // handed over as an object, so its constructor runs during this startup task.
        EN.ENStaticInfoHelper.SetCloudResource(new CloudResourceService());

        Container.Current.Set<ICloudUIProvider>(() => new CloudUIProvider());

        Container.Current.Set<ISsoProvider>(() => new SsoProvider());

        Container.Current.Set<IModuleUsageProvider>(() => new ModuleUsageProvider());

        Container.Current.Set<IEasiPluginProvider>(() => new EasiPluginDiscover());

        Container.Current.Set<IEasiPluginLauncher>(() => new EasiPluginLauncher());

        Container.Current.Set<IPublicSupporter>(() => new PublicSupporter());
        Container.Current.Set<INoviceGuideProvider>(() => new NoviceGuideProvider());

        Container.Current.Set<ISelectionBoxRuleManager>(() => new SelectionBoxRuleManager());

        // The method group itself is the factory, so USBKeyBuilder.Build is called each time the
        // factory runs.
        Container.Current.Set<IUSBKey>(USBKeyBuilder.Build);

        Container.Current.Set<IFFmpegDownloadCloudViewModel>(() => new FFmpegDownloadViewModel());
        Container.Current.Set<IFFmpegDownloadCloudProvider>(() => new FFmpegDownloadProvider());

        Container.Current.Set<IRTCDownloadCloudProvider>(() => new RTCDownloadProvider());
        Container.Current.Set<IRTCDownloadCloudViewModel>(() => new RTCDownloadViewModel());

        // Created eagerly and captured by the lambda, so every run of the factory returns this
        // same manager rather than a new one.
        var mirrorSubProcessManager = new MirrorSubprocessManager();
        Container.Current.Set<IMirrorSubprocessManager>(() => mirrorSubProcessManager);

        Container.Current.Set<IConversionDownloadCloudViewModel>(() => new ConversionDownloadViewModel());
        Container.Current.Set<IConversionDownloadCloudProvider>(() => new ConversionDownloadProvider());

        // One instance: the live server (004) subscribes to the one it gets and must see this one download.
        var calnelioLiveDownloadViewModel = new CalnelioLiveDownloadViewModel();
        Container.Current.Set<ICalnelioLiveDownloadCloudViewModel>(() => calnelioLiveDownloadViewModel);
        Container.Current.Set<ICalnelioLiveDownloadCloudProvider>(() => new CalnelioLiveDownloadProvider());

        Container.Current.Set<IHybridLiveDownloadCloudViewModel>(() => new HybridLiveDownloadViewModel());
        Container.Current.Set<IHybridLiveDownloadCloudProvider>(() => new HybridLiveDownloadProvider());

        Container.Current.Set<IEasiScreenPerceptionDownloadCloudViewModel>(() => new EasiScreenPerceptionDownloadViewModel());
        // Here the provider is shared through the captured local, while the view model registered
        // just above is built with new on each factory run.
        var easiScreenPerceptionDownloadProvider = new EasiScreenPerceptionDownloadProvider();
        Container.Current.Set<IEasiScreenPerceptionDownloadCloudProvider>(() => easiScreenPerceptionDownloadProvider);

        Container.Current.Set<ChromeCefCoreDownloadViewModel>(() => new ChromeCefCoreDownloadViewModel());
        Container.Current.Set<ChromeCefCoreDownloadProvider>(() => new ChromeCefCoreDownloadProvider());

        Container.Current.Set<IMicroClassDownloadCloudViewModel>(() => new MicroClassDownloadViewModel());

        // Same pattern again: one captured MicroClass provider instance, while its view model
        // above gets a fresh object per run.
        var microClassDownloadProvider = new MicroClassDownloadProvider();
        Container.Current.Set<IMicroClassDownloadCloudProvider>(() => microClassDownloadProvider);

        // Captured instance, so every caller of IVelsatecKLiteDownloadCloudProvider shares one
        // provider. Its view model below is still created by a fresh factory call.
        var velsatecKLiteDownloadCloudProvider = new VelsatecKLiteDownloadProvider();
        Container.Current.Set<IVelsatecKLiteDownloadCloudProvider>(() => velsatecKLiteDownloadCloudProvider);

        Container.Current.Set<IVelsatecKLiteDownloadCloudViewModel>(() => new VelsatecKLiteDownloadViewModel());

        // The handler resolves IConditionExecutor only when the event fires, so it uses the
        // registration made earlier in this method. Nothing is reset when the phone-binding check
        // returns false.
        EN.Account.UserLogoutBefore += (s, e) =>
        {
            //用户登出后预热动作
            if (PhoneBindingHelper.NeedBindingPhone(AccountInfo.AccountId, AccountInfo.PhoneNumber))
            {
                string actionID = "ShowPhoneBindingDialog";
                Container.Current.Get<IConditionExecutor>().ResetUser(actionID);    //手机号绑定弹窗
            }
        };
        // Each run builds a fresh CoursewareReferenceWebService and passes it to a fresh provider,
        // so neither object is shared between resolutions.
        Container.Current.Set<ICoursewareReferenceProvider>(() => new CoursewareReferenceProvider(new CoursewareReferenceWebService()));

        Container.Current.Set<ICreationCenterProvider>(() => new CreationCenterProvider()); 
        Container.Current.Set<ICloudWindowTipView>(() => new CloudWindowTipView());

        Container.Current.Set<ILocalFileService>(() => new LocalFileService());

        Container.Current.Set<IClientModuleUsabilityService>(() => new ClientModuleUsabilityService());
              
        Container.Current.Set<IBrowserNewTabSupport>(() => new BrowserNewTabSupport());
        Container.Current.Set<IEasiNoteFileSchemeManager>(() => new EasiNoteFileSchemeManager());
        
        // Each run wraps a new PerformanceDesktopMode in a new DesktopModeProvider. The view model
        // on the next line is registered under its concrete type rather than an interface.
        Container.Current.Set<IDesktopModeProvider>(() => new DesktopModeProvider(new PerformanceDesktopMode()));
        Container.Current.Set<DesktopModeViewModel>(() => new DesktopModeViewModel());

        // Signals the monitor after every registration above, including those made inside
        // InitCoursewareService, has been recorded.
        AppMonitor.OnEnApiFinished();

        //全局提供业务监听注册
        FeatureEntryFactory.InitialBusinessListen();

        return StartupTask.CompletedTask;
    }

    /// <summary>
    /// 课件服务
    /// </summary>
    private static void InitCoursewareService()
    {
        // The messenger, state awareness and downloader builder are registered first, then the
        // storage and service initializers run. Only after that come the Lazy-backed services and
        // the other providers, ending with the school courseware list warm-up.
        Container.Current.Set<ICoursewareServiceMessenger>(() => new CoursewareServiceMessenger());

        //课件状态感知
        Container.Current.Set<ICoursewareStateAware>(() =>
        {
            return new ProcessCoursewareStateAware();
        });

        //下载课件
        Container.Current.Set<ICoursewareDownloaderBuilder>(() =>
        {
            return new CoursewareDownloaderBuilder();
        });
        // The two initializers run between the first three registrations and the rest, storage
        // before service.
        CoursewareStorageInitializer.Initialize();
        CoursewareServiceInitializer.Initialize(true);

        //延迟实例化，先注入
        Lazy<CloudCoursewareService> coursewareService = new Lazy<CloudCoursewareService>(() => new CloudCoursewareService(), LazyThreadSafetyMode.ExecutionAndPublication);
        // With ExecutionAndPublication only one thread builds the CloudCoursewareService, and
        // every later Value returns that object. ICloudCoursewareService and
        // ICloudCoursewareGroupService thus resolve to one instance, and nothing is constructed
        // until either is first resolved.
        Container.Current.Set<ICloudCoursewareService>(() => coursewareService.Value);
        Container.Current.Set<ICloudCoursewareGroupService>(() => coursewareService.Value);

        // Same scheme for sharing: both share interfaces get the single
        // CloudCoursewareShareService made on first access.
        Lazy<CloudCoursewareShareService> coursewareShareService = new Lazy<CloudCoursewareShareService>(() => new CloudCoursewareShareService(), LazyThreadSafetyMode.ExecutionAndPublication);
        Container.Current.Set<ICloudCoursewareShareService>(() => coursewareShareService.Value); 
        Container.Current.Set<ICloudCoursewareGroupShareService>(() => coursewareShareService.Value);

        Lazy<CoursewareProvider> coursewareProvider = new Lazy<CoursewareProvider>(() => new CoursewareProvider(), LazyThreadSafetyMode.ExecutionAndPublication);
        // One CoursewareProvider stands behind ICoursewareProvider, IStorageProvider and
        // IDocumentProvider, so any state it keeps is seen through all three interfaces.
        Container.Current.Set<ICoursewareProvider>(() => coursewareProvider.Value);
        Container.Current.Set<IStorageProvider>(() => coursewareProvider.Value);
        Container.Current.Set<IDocumentProvider>(() => coursewareProvider.Value);

        Container.Current.Set<ICoursewareRuntimeStatusProvider>(() => new CoursewareRuntimeStatusProvider());

        Container.Current.Set<IEnbxStorageProvider>(() =>
            {
                // Each run of this factory creates three new storages, for enb, enbx and cloak
                // enbx, and combines them in a new EnbxStorageProvider. Nothing is cached between
                // runs.
                var enStorageProvider = EasiNoteDocumentStorage.CreateEnbStorage(); 

                var enbxStorageProvider = EasiNoteDocumentStorage.CreateEnbxStorage();

                var cEnbxStorageProvider = CloakEasiNoteDocumentStorage.CreateCloakEnbxStorage();

                return new EnbxStorageProvider(enStorageProvider,
                    enbxStorageProvider,
                    cEnbxStorageProvider);
            }
        );

        // These item, share, sync and diff-update providers use plain new-per-run factories, with
        // no captured or Lazy instance behind them.
        Container.Current.Set<ICoursewareItemListProvider>(() => new CoursewareItemListProvider());
        Container.Current.Set<ICoursewareItemProvider>(() => new CoursewareItemProvider());
        Container.Current.Set<ICoursewareShareProvider>(() => new CoursewareShareProvider());
        Container.Current.Set<ICoursewareGroupShareProvider>(() => new CoursewareGroupShareProvider());

        Container.Current.Set<ICoursewareSyncProvider>(() => new CoursewareSyncProvider());

        Container.Current.Set<ICoursewareDiffUpdateProvider>(() => new CoursewareDiffUpdateProvider());

        Container.Current.Set<ISchoolCoursewareService>(() => new SchoolCoursewareService());
        Container.Current.Set<ISchoolCoursewareListProvider>(() => new SchoolCoursewareListProvider());
        CoursewareListAheadBuilder.Instance.ReadyCoursewareListAhead(); // 需在ISchoolCoursewareListProvider注册后执行
    }
}
