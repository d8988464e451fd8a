/*
 * Builds the shell's business API layer on the UI thread during startup and registers it in the
 * shared container. It first creates the clipboard provider and filters, then the editing and
 * displaying board services with their command providers and load filters. After that it sets up
 * the dialog and notification providers and a property editor that follows board selection events.
 * The rest of the method registers factories for UI, courseware, plugin, download and AIGC
 * services. The work is bracketed by two ShellStartRecorder steps. Everything runs synchronously,
 * and the task returns a completed task.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Browser;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.ClipboardModules;
using Sytazo.EasiNote.Business.Courseware;
using Sytazo.EasiNote.Business.Courseware.AIGC;
using Sytazo.EasiNote.Business.Courseware.DocumentStorage.StorageNormalizations;
using Sytazo.EasiNote.Business.Courseware.Shell;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload.MicroClass;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload.VelsatecKLite;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.EasiPlugins;
using Sytazo.EasiNote.Business.Mirror;
using Sytazo.EasiNote.Business.Modes;
using Sytazo.EasiNote.Business.Storage;
using Sytazo.EasiNote.Business.Storage.Helper;
using Sytazo.EasiNote.Business.Text;
using Sytazo.EasiNote.CollectiveLessonPreparation;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Extensions.Copyright.Clipboard;
using Sytazo.EasiNote.Hardware.USB;
using Sytazo.EasiNote.PublicApi;
using Sytazo.EasiNote.Shell.EditablePropertyRules;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.UI.ShellCore;
using Sytazo.EasiNote.UI.Cloud.Editing.Aigc;
using Sytazo.EasiNote.UI.OnlineActivity;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Utils.Commands;
using Sytazo.EasiNote.Utils.Controls;
using Sytazo.EasiNote.Utils.USB;
using Sytazo.EasiNote.Web;
using Sytazo.EasiNote.Web.WebService;
using Sytazo.EasiUI.Controls;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;
using Sytazo.Storage;
using Sytazo.Windows.Notifications;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Scheduler = StartupScheduler.UIThread,
         BeforeTasks = StartupEventTasks.Foundation,
         AfterTaskList = new[]
         {
             StartupTaskType.AppLifeCycleStartup,
             StartupTaskType.ENBasicInfoStartup
         }, CriticalLevel = StartupCriticalLevel.DependOn)]
    class ENApiStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // Paired with BizApiInstanceCompleted at the end of the method, so the recorder
            // measures the whole registration span.
            ShellStartRecorder.Record(ShellStartRecordStep.BizApiInstanceStart);
            // The parser is built only to be handed to the clipboard provider below.
            var xmlFileSaveInfoParser = new XmlCompoundDocumentSaveInfoParser(EasiNoteDocumentStorage.SaveInfoManager, new LocalReferenceManager(), new EasiNoteBusinessStorageLogger("ClipboardProvider")) { IsRuntime = true };
            // The same filter aggregate is registered in the container and passed to the clipboard
            // provider. Filters added through the container therefore also reach the provider.
            var branchClipboardFilter = new AggregateClipboardFilter();
            branchClipboardFilter.AddFilter(new CopyrightClipboardFilter());
            Container.Current.Set<IAggregateClipboardFilter>(() => branchClipboardFilter);
            var clipboardProvider = new ClipboardProvider(xmlFileSaveInfoParser, new TrainingTextContentConverterProvider(), branchClipboardFilter);
            // The factory returns the captured instance, so every resolution gives the same
            // clipboard provider.
            Container.Current.Set<Sytazo.EasiNote.IClipboard>(() => clipboardProvider);

            // Set before the lines below that use EditingBoardApi.Board and add its filters.
            ENStaticInfoHelper.SetEditingBoardApi(new EasiNoteEditingBoardService());
            BoardCommandProviderExtension.SetBoardCommandProvider(EditingBoardApi.Board, new BoardCommandProvider(EditingBoardApi.Board, CommandSourceType.ApplicationUi));
            // The editing board gets both load filters; the displaying board below gets only the
            // group-element compatibility filter.
            EditingBoardApi.AddFilter(new FixSlideBackgroundStorageSlideLoadFilter());
            EditingBoardApi.AddFilter(new CompatibleGroupElementStorageSlideLoadFilter());

            ENStaticInfoHelper.SetDisplayingBoardApi(new EasiNoteDisplayingBoardService());
            BoardCommandProviderExtension.SetBoardCommandProvider(DisplayingBoardApi.Board, new BoardCommandProvider(DisplayingBoardApi.Board, CommandSourceType.ApplicationUi));
            ENBoardModes.GetModes(DisplayingBoardApi.Board);
            // Pen settings for the displaying board are synchronised under the "DisplayToolBar"
            // key, with red as the default colour.
            MultiBoardPenSettingSynchronousManager.RegisterMultiBoardPenSettingSynchronous(DisplayingBoardApi.Board, "DisplayToolBar", InkBoardSettings.DefaultRedColor);
            DisplayingBoardApi.AddFilter(new CompatibleGroupElementStorageSlideLoadFilter());

            // One dialog provider serves as the static notification provider and as
            // DialogService.Current, so both paths show dialogs through the same object.
            var easiDialogProvider =
                new EasiDialogProvider(new DefaultMessageBoxShow());
            ENStaticInfoHelper
                .SetNotification(easiDialogProvider);
            DialogService.Current = easiDialogProvider;
            EasiNotificationExtensions.SetEasiNotificationExtensionProvider(new MessageBoxUtils());

            Container.Current.Set(() => new ConcurrentEventAggregator());

            ServicePointUtility.SetServicePoint();
            Container.Current.Set<IElementMonitorManager>(() => new ElementMonitorManager());
            Container.Current.Set<ISelectionBoxRuleManager>(() => new SelectionBoxRuleManager());

            // One editor instance is shared by the static helper, InternalApi and the three board
            // event handlers below.
            var propertyEditor = new EasiNotePropertyEditorProvider();
            ENStaticInfoHelper.SetPropertyEditor(propertyEditor);
            InternalApi.PropertyEditor = propertyEditor;

            EditablePropertyRulesFactory.RegisterRules();

            EditingBoardApi.SelectionChanged += (s, e) =>
            {
                // Nested selections are flattened with EnumerateInner, so the editor receives
                // every inner element, not only the top-level ones.
                propertyEditor.Execute(e.Elements.EnumerateInner().Select((Element element) =>
                    element).ToArray());
            };
            EditingBoardApi.ElementInnerSelectionChanged += (s, e) =>
            {
                // When the inner selection is non-empty but holds no Element, the editor targets
                // the root instead. If even one Element is present, or the list is empty, the
                // items themselves are passed; an empty list gives an empty array.
                if (e.Items.Count > 0 && e.Items.All((x) => x is not Element))
                {
                    propertyEditor.Execute(e.Root);
                }
                else
                {
                    propertyEditor.Execute(e.Items.ToArray());
                }
                propertyEditor.Refresh();
            };
            EditingBoardApi.CurrentSlideChanged += (s, e) =>
            {
                // Only in Edit mode does a slide change clear the editor target with null and
                // refresh it; in other modes the editor is left as it was.
                if (EN.App!.CurrentMode == AppMode.Edit)
                {
                    propertyEditor.Execute(null);
                    propertyEditor.Refresh();
                }
            };
            Container.Current.Set<IUIItemManager>(() => new UIItemManagerImpl());
            // One provider holds both windows and refreshes their items when the item settings
            // are synced.
            var shellUIProvider = new ShellUIProvider();
            Container.Current.Set<IShellUIProvider>(() => shellUIProvider);
            Container.Current.Set<IUIItemSettingProvider>(() => shellUIProvider);

            // As in the Cloud, one CoursewareProvider is the courseware, storage and document
            // provider.
            Lazy<CoursewareProvider> coursewareProvider = new Lazy<CoursewareProvider>(() => new CoursewareProvider(), LazyThreadSafetyMode.ExecutionAndPublication);
            Container.Current.Set<ICoursewareProvider>(() => coursewareProvider.Value);
            Container.Current.Set<IStorageProvider>(() => coursewareProvider.Value);
            Container.Current.Set<IDocumentProvider>(() => coursewareProvider.Value);
            Container.Current.Set<ICollectiveLessonPreparationManager>(() => new CollectiveLessonPreparationManager());

            // The method group is used as the factory, so USBKeyBuilder.Build runs whenever the
            // container invokes the factory.
            Container.Current.Set<IUSBKey>(USBKeyBuilder.Build);
            Container.Current.Set<IEasiPluginProvider>(() => new EasiPluginDiscover());
            Container.Current.Set<IEasiPluginLauncher>(() => new EasiPluginLauncher());
            Container.Current.Set<ILocalFileService>(() => new LocalFileService());
            Container.Current.Set<IClientModuleUsabilityService>(() => new ClientModuleUsabilityService());
            Container.Current.Set<IPublicSupporter>(() => new PublicSupporter());
            Container.Current.Set<IModuleUsageProvider>(() => new ModuleUsageProvider());
            Container.Current.Set<INoviceGuideProvider>(() => new NoviceGuideProvider());
            Container.Current.Set<IRTCDownloadShellProvider>(() => new RTCDownloadProvider());
            Container.Current.Set<IRTCDownloadShellViewModel>(() => new RTCDownloadViewModel());

            Container.Current.Set<IMirrorSubprocessManager>(() => new MirrorSubprocessManager());
            //注入自有协议
            Container.Current.Set<IEasiNoteFileSchemeManager>(() => new EasiNoteFileSchemeManager());
            Container.Current.Set<IMicroClassDownloadShellViewModel>(() => new MicroClassDownloadViewModel());
            Container.Current.Set<IMicroClassDownloadShellProvider>(() => new MicroClassDownloadProvider());
            Container.Current.Set<IHybridLiveDownloadShellViewModel>(() => new HybridLiveDownloadViewModel());
            Container.Current.Set<IHybridLiveDownloadShellProvider>(() => new HybridLiveDownloadProvider());
            Container.Current.Set<IEasiScreenPerceptionDownloadShellViewModel>(() => new EasiScreenPerceptionDownloadViewModel());
            Container.Current.Set<IEasiScreenPerceptionDownloadShellProvider>(() => new EasiScreenPerceptionDownloadProvider());
            Container.Current.Set<IVelsatecKLiteDownloadShellProvider>(() => new VelsatecKLiteDownloadProvider());
            Container.Current.Set<IVelsatecKLiteDownloadShellViewModel>(() => new VelsatecKLiteDownloadViewModel());

            Container.Current.Set<IBoardUtilitiesFilterProvider>(() => new BoardUtilitiesFilterProvider());
            Container.Current.Set<IAigcTeachingGuidanceBoardUtility>(() => new AigcTeachingGuidanceBoardUtility());
            Container.Current.Set<IMyActivityProvider>(() => new MyActivityProvider());
            Container.Current.Set<IAigcClassroomObservationUIProvider>(() => new AigcClassroomObservationUIProvider());

            ShellStartRecorder.Record(ShellStartRecordStep.BizApiInstanceCompleted);
            // Reading ClientProxy.Instance here makes its getter run at this point of startup.
            GC.KeepAlive(ClientProxy.Instance);

            // All the work above is synchronous, so a completed task is returned.
            return CompletedTask;
        }
    }
}
