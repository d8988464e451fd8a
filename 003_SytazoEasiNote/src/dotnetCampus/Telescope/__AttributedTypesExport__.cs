/*
 * Returns a fixed table in which each startup task type is paired with a hand-filled
 * StartupTaskAttribute and a lambda that builds the task. The single method is an explicit
 * implementation of ICompileTimeAttributedTypesExporter for StartupTask and StartupTaskAttribute.
 * It builds a new array on every call, and the class keeps no fields, so nothing is shared between
 * calls. Each attribute gives the task's categories, critical level and an optional scheduler,
 * plus the names it should come after or before. Those names are written as a single string,
 * sometimes with several names joined by semicolons, or as a string array. Tasks come from the
 * Cloud.Tasks, Shell.Tasks and Tasks namespaces and are referred to by simple class name, so a
 * name carried by both a Cloud type and a Shell type reads the same in every string.
 */
namespace dotnetCampus.Telescope;

/// <summary>
/// The class has no fields or constructor of its own, so any two instances behave identically and
/// hold nothing between calls. Its only member is the explicitly implemented ExportAttributeTypes
/// below.
/// </summary>
public class __AttributedTypesExport__ : global::dotnetCampus.Telescope.ICompileTimeAttributedTypesExporter<global::Sytazo.EasiNote.Startup.Core.StartupTask, global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute>
{
    /// <summary>
    /// Because this is an explicit interface implementation, it has no public name on the class: a
    /// caller must hold the object as ICompileTimeAttributedTypesExporter&lt;StartupTask,
    /// StartupTaskAttribute&gt; to call it. Each call allocates a new array and new attribute
    /// objects, so a caller that edits an element or an attribute property changes only its own
    /// copy, never what a later call returns.
    /// </summary>
    global::dotnetCampus.Telescope.AttributedTypeMetadata<global::Sytazo.EasiNote.Startup.Core.StartupTask, global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute>[] global::dotnetCampus.Telescope.ICompileTimeAttributedTypesExporter<global::Sytazo.EasiNote.Startup.Core.StartupTask, global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute>.ExportAttributeTypes()
    {
        // Each element is built with target-typed new(...) from three arguments: the task's Type,
        // the attribute instance that describes it, and a parameterless lambda that constructs the
        // task. The lambda defers construction, so the type and attribute can be read without
        // creating a task, and each invocation yields a fresh instance rather than a shared one.
        return new global::dotnetCampus.Telescope.AttributedTypeMetadata<global::Sytazo.EasiNote.Startup.Core.StartupTask, global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute>[]
        {
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.AccountServiceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // AfterTaskList holds one name per array element, here three. Contrast the
                // semicolon-joined AfterTasks strings further down, which pack several names into
                // one string. This type shares its simple name with
                // Shell.Tasks.AccountServiceStartup, so later entries that list
                // "AccountServiceStartup", such as HostBackupStartup, IntelligentServiceStartup
                // and WebServiceStartup, use a name that both types carry.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "ENApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ConfigurationStartup",
                    "IPCLinkInitializeStartup"
                }
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.AccountServiceStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.AppCenterStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Foundation and UI are ordering points, not classes: no entry in this list has a
                // type with either name. This entry and several others write the CriticalLevel
                // enum without the global:: prefix. Inside namespace dotnetCampus.Telescope, that
                // still reaches the same type only as long as nothing named Sytazo is declared
                // under dotnetCampus or dotnetCampus.Telescope.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                AfterTasks = "Foundation",
                BeforeTasks = "UI",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.AppCenterStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.AppLifeCycleStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // BeforeTaskList gives two successors, ENApiStartup and LaunchStartup, where a
                // single string would hold one. Both this Cloud type and
                // Shell.Tasks.AppLifeCycleStartup carry this simple name. DeviceInfoStartup names
                // it as a successor, and Shell AccountServiceStartup names it as a predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTaskList = new string[]
                {
                    "ENApiStartup",
                    "LaunchStartup"
                },
                AfterTasks = "ContainerStartup",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.AppLifeCycleStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ArialFontBugTask), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Scheduler is set explicitly to Unknown here and on several other entries. An
                // entry that omits Scheduler keeps whatever initial value StartupTaskAttribute
                // declares, which may differ from Unknown. CultureStartup, the predecessor named
                // here, is the Tasks entry that itself lists ConfigurationStartup in AfterTasks.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                AfterTasks = "CultureStartup",
                BeforeTasks = "StartupCompleted",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ArialFontBugTask()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ChatStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Two-sided placement: after ENApiStartup and before Foundation. The Shell
                // ChatStartup entry has the same AfterTasks and BeforeTasks but sets no
                // Categories, so in that property the two differ: this one is Api, the other keeps
                // the attribute's initial value.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTasks = "Foundation",
                AfterTasks = "ENApiStartup",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ChatStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.CloudEasiServerIpcHandlerRegisterStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Matches the Cloud AccountServiceStartup entry value for value: Api, High, before
                // ENApiStartup, after the same three names in the same order. Each entry builds
                // its own array, so a change meant for both must be made in both initializers.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "ENApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ConfigurationStartup",
                    "IPCLinkInitializeStartup"
                }
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.CloudEasiServerIpcHandlerRegisterStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.CloudStorageStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // ENBasicInfoStartup, named here as predecessor, is declared much further down in
                // the Tasks namespace. Names in these properties point both forward and backward
                // through the array, so reordering the entries does not change what any name
                // refers to.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTasks = "UI",
                AfterTasks = "ENBasicInfoStartup",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.CloudStorageStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.CollaborativeEditingStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Categories ORs Api and AssemblyApi into a single StartupCategory value. Middle
                // is used by only four entries: this one, ModuleEntryCheckStartup,
                // PopupHacksStartup and ExecutableOperationServiceStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api | global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Middle,
                BeforeTasks = "CoreUI",
                AfterTasks = "Foundation"
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.CollaborativeEditingStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.CrossUIStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same categories and placement as CollaborativeEditingStartup (after Foundation,
                // before CoreUI), but it adds Scheduler YieldLast and a High level. YieldLast and
                // Unknown are the only Scheduler values written anywhere in this table.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api | global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                BeforeTasks = "CoreUI",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.CrossUIStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.DelayTaskStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only a predecessor is given. AppReady is not the simple name of any type here,
                // although AppReadyStartup is. No BeforeTasks is set, unlike the Shell
                // DelayTaskStartup, which adds StartupCompleted and uses the Shell category.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                AfterTasks = "AppReady",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.DelayTaskStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.EasiAgentStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Uses the same after-AppReady, before-StartupCompleted window at Normal level as
                // ProjectionCacheStartup, McpServerStartup, FixDellNahimicOSDStartup,
                // RemoteCooperationStartup and the Shell DelayTaskStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "AppReady",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.EasiAgentStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.DialogProviderStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // AfterTasks is one string holding two names separated by a semicolon,
                // ENBasicInfoStartup and ConfigurationStartup. The AfterTaskList entries write the
                // same kind of value as separate array elements. The Cloud ENApiStartup entry
                // below carries this identical string.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                BeforeTasks = "CoreUI",
                AfterTasks = "ENBasicInfoStartup;ConfigurationStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.DialogProviderStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ENApiStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Many entries name ENApiStartup as a predecessor or successor, and both this
                // Cloud type and Shell.Tasks.ENApiStartup have that simple name. This one comes
                // after ENBasicInfoStartup and ConfigurationStartup; the Shell one comes after
                // AppLifeCycleStartup and ENBasicInfoStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                BeforeTasks = "Foundation",
                AfterTasks = "ENBasicInfoStartup;ConfigurationStartup",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ENApiStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.GameboxTask), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after UI and before StartupCompleted at Normal level, with Scheduler
                // Unknown written out. The Shell GameboxSosTask sits on the other side of UI,
                // after Foundation and before UI.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                AfterTasks = "UI",
                BeforeTasks = "StartupCompleted",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.GameboxTask()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.HostBackupStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Uses the array form even for a single name. The predecessor
                // AccountServiceStartup exists in both Cloud and Shell. This Cloud entry comes
                // before ENApiStartup, while the Shell HostBackupStartup comes before
                // AssemblyApiStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "ENApiStartup",
                AfterTaskList = new string[]
                {
                    "AccountServiceStartup"
                }
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.HostBackupStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.InfoCollectionStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same placement (after Foundation, before UI), category and level as
                // AppCenterStartup above. Unlike AppCenterStartup, it sets no Scheduler, so it
                // keeps the attribute's initial scheduler value.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTasks = "UI",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.InfoCollectionStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.CloudClassroomStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after CoreUI and before LaunchStartup, with YieldLast. LaunchStartup
                // itself lists CoreUI as predecessor and UI as successor.
                // GraphicsPerformancePreferenceTask shares this CoreUI-to-LaunchStartup slot.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                BeforeTasks = "LaunchStartup",
                AfterTasks = "CoreUI",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.CloudClassroomStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.McpServerStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // The only Cloud entry whose Categories is AssemblyApi alone; every other Cloud
                // entry uses Api or Api ORed with AssemblyApi. The Shell ShellMcpServerStartup is
                // placed between IpcInitStartup and IpcReadyStartup instead.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                AfterTasks = "AppReady",
                BeforeTasks = "StartupCompleted",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.McpServerStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ModuleEntryCheckStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Between UI and StartupCompleted at Middle level. GameboxTask, QuickLinkStartup,
                // PptxToEnbxStartup and UIFrozenDetectionStartup use the same window, each at its
                // own level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "UI",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Middle
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ModuleEntryCheckStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.PluginLoadStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // After ENApiStartup and before LaunchStartup, at Normal level. The string
                // ENApiStartup is the simple name of both a Cloud and a Shell type, and the string
                // alone does not tell them apart.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal,
                BeforeTasks = "LaunchStartup",
                AfterTasks = "ENApiStartup"
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.PluginLoadStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ProjectionCacheStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // This initializer writes BeforeTasks first, unlike most entries. Object
                // initializers assign in written order, so the order has no effect unless
                // StartupTaskAttribute's setters read one another's values.
                BeforeTasks = "StartupCompleted",
                AfterTasks = "AppReady",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ProjectionCacheStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ProjectionRegisterStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // AfterTasks joins UI and ProjectionStartup with a semicolon. ProjectionStartup is
                // the type of the next entry, which in turn comes after ContainerStartup and
                // ENApiStartup.
                BeforeTasks = "StartupCompleted",
                AfterTasks = "UI;ProjectionStartup",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ProjectionRegisterStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.ProjectionStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only predecessors are given, ContainerStartup and ENApiStartup joined by a
                // semicolon, with no BeforeTasks and no Scheduler. ProjectionRegisterStartup, the
                // entry above, names this one as a predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                AfterTasks = "ContainerStartup;ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.ProjectionStartup()),
            new(typeof(global::Sytazo.EasiNote.Cloud.Tasks.QuickLinkStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // High level in the UI-to-StartupCompleted window, where GameboxTask sits at
                // Normal and ModuleEntryCheckStartup at Middle.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "UI",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Cloud.Tasks.QuickLinkStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.AccountServiceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Shell counterpart of the Cloud AccountServiceStartup. It has four predecessors
                // instead of three, adding AppLifeCycleStartup at the end, and its successor is
                // AssemblyApiStartup instead of ENApiStartup. Shell AssemblyApiStartup itself
                // lists ENApiStartup as its predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "AssemblyApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ConfigurationStartup",
                    "IPCLinkInitializeStartup",
                    "AppLifeCycleStartup"
                }
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.AccountServiceStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.AiAssistantStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ContainerStartup and before ENApiStartup, with the Shell category
                // at Normal level. The ContainerStartup entry names no predecessor of its own,
                // only the successor Foundation.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                AfterTasks = "ContainerStartup",
                BeforeTasks = "ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.AiAssistantStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.AppLifeCycleStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // No Categories is set, so this entry keeps StartupTaskAttribute's initial
                // Categories value. Seven entries omit Categories: this one and the Shell
                // AssemblyApiStartup, ChatStartup, ClientProxyStartup,
                // ConfigurationUpgradeStartup, ENApiStartup and PopupHacksStartup. A filter on
                // Categories would see all of them with that initial value, not with Shell.
                BeforeTasks = "ENApiStartup",
                AfterTasks = "ContainerStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.AppLifeCycleStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.AssemblyApiStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Several Shell entries name AssemblyApiStartup as their successor:
                // AccountServiceStartup, HostBackupStartup,
                // ShellEasiServerIpcHandlerRegisterStartup and ShellTabItemStartup. This is the
                // only entry whose type carries that name.
                BeforeTasks = "Foundation",
                AfterTasks = "ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.AssemblyApiStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ChatStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placement is identical to the Cloud ChatStartup. Because this entry sets no
                // Categories, the two differ only in that property.
                BeforeTasks = "Foundation",
                AfterTasks = "ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ChatStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ClientProxyStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between Foundation and MainWindow. MainWindow, like AppReady, is not the
                // simple name of any type here, while MainWindowStartup is; that entry lists
                // LaunchStartup and StartupCompleted as its neighbours.
                BeforeTasks = "MainWindow",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ClientProxyStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ConfigurationUpgradeStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same window as DebugTaskStartup, after MainWindow and before StartupCompleted,
                // but with no Categories set.
                BeforeTasks = "StartupCompleted",
                AfterTasks = "MainWindow",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ConfigurationUpgradeStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ContainerStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only a successor is given, so no entry in this table is listed as
                // ContainerStartup's predecessor. Many entries name it as theirs, including
                // ConfigurationStartup, IpcInitStartup, IPCLinkInitializeStartup,
                // ProjectionStartup and AiAssistantStartup. The type lives in Shell.Tasks, yet its
                // Categories is Api ORed with AssemblyApi rather than Shell.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api | global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ContainerStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.DebugTaskStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Shell category at Normal level, in the window after MainWindow and before
                // StartupCompleted that ConfigurationUpgradeStartup also uses.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "MainWindow"
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.DebugTaskStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.DelayTaskStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Unlike its Cloud namesake, which has no successor, this entry adds BeforeTasks
                // StartupCompleted and is tagged Shell rather than Api.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                AfterTasks = "AppReady",
                BeforeTasks = "StartupCompleted",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.DelayTaskStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ENApiStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Sets no Categories but uses Scheduler YieldLast, with its predecessors given as
                // an array. Shell AppLifeCycleStartup names ENApiStartup as its successor, and
                // this entry names AppLifeCycleStartup as a predecessor, so the two constraints
                // agree from both sides.
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                BeforeTasks = "Foundation",
                AfterTaskList = new string[]
                {
                    "AppLifeCycleStartup",
                    "ENBasicInfoStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ENApiStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.GameboxSosTask), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after Foundation and before UI with the Shell category, Scheduler Unknown
                // and Normal level. The Cloud GameboxTask instead comes after UI.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                AfterTasks = "Foundation",
                BeforeTasks = "UI",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.GameboxSosTask()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.HostBackupStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same single predecessor as the Cloud HostBackupStartup, but its successor is
                // AssemblyApiStartup rather than ENApiStartup, matching the Shell
                // AccountServiceStartup it follows.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "AssemblyApiStartup",
                AfterTaskList = new string[]
                {
                    "AccountServiceStartup"
                }
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.HostBackupStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.IPCClientLinkBindingServerAsyncStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after IPCLinkInitializeStartup and before Foundation.
                // IPCLinkInitializeStartup, IpcInitStartup and IpcReadyStartup are three separate
                // types, each with its own entry below.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                BeforeTasks = "Foundation",
                AfterTasks = "IPCLinkInitializeStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.IPCClientLinkBindingServerAsyncStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.PaidResourceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // A Shell.Tasks type tagged AssemblyApi only, with YieldLast. It comes after
                // ENApiStartup, given as a one-element AfterTaskList, and before Foundation.
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                AfterTaskList = new string[]
                {
                    "ENApiStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.PaidResourceStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.PopupHacksStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after Foundation and before MainWindow at Middle level. It shares this
                // window with ClientProxyStartup and, like it, sets no Categories.
                BeforeTasks = "MainWindow",
                AfterTasks = "Foundation",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Middle
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.PopupHacksStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ShellEasiServerIpcHandlerRegisterStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Has the same first three predecessors as
                // CloudEasiServerIpcHandlerRegisterStartup, plus ENApiStartup. The Cloud twin
                // lists ENApiStartup as its successor, while this one lists it as a predecessor.
                // Its successor is AssemblyApiStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "AssemblyApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ConfigurationStartup",
                    "IPCLinkInitializeStartup",
                    "ENApiStartup"
                }
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ShellEasiServerIpcHandlerRegisterStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ShellMcpServerStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after IpcInitStartup and before IpcReadyStartup. IpcReadyStartup itself
                // lists IpcInitStartup as a predecessor, so the three line up as IpcInitStartup,
                // this task, then IpcReadyStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                AfterTasks = "IpcInitStartup",
                BeforeTasks = "IpcReadyStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ShellMcpServerStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ShellStorageStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same predecessor as the Cloud CloudStorageStartup, ENBasicInfoStartup, but with
                // LaunchStartup as successor instead of UI.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                BeforeTasks = "LaunchStartup",
                AfterTasks = "ENBasicInfoStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ShellStorageStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.ShellTabItemStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ContainerStartup and before AssemblyApiStartup, with the Shell
                // category at High level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                AfterTasks = "ContainerStartup",
                BeforeTasks = "AssemblyApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.ShellTabItemStartup()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.TouchModuleStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // The only entry with no CriticalLevel, so it keeps StartupTaskAttribute's initial
                // level. Its window is wide: after Foundation and before StartupCompleted.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Shell,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "Foundation"
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.TouchModuleStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.AppReadyStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same neighbours as MainWindowStartup: after LaunchStartup and before
                // StartupCompleted. Many entries name "AppReady", not "AppReadyStartup"; the two
                // strings differ, and nothing in this table links them.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "LaunchStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.AppReadyStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.BugStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only successors are given, UI and CefBrowserAsyncStartup, and no predecessor.
                // CefBrowserAsyncStartup is not the simple name of any type in this table.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTaskList = new string[]
                {
                    "UI",
                    "CefBrowserAsyncStartup"
                },
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.BugStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ConfigurationStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ContainerStartup and before Foundation. Many entries name it as a
                // predecessor, including CultureStartup, DeviceInfoStartup, IpcInitStartup,
                // IpcReadyStartup, both AccountServiceStartup types and both
                // IpcHandlerRegisterStartup types.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                AfterTasks = "ContainerStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.ConfigurationStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.CultureStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ConfigurationStartup and before CoreUI. ArialFontBugTask names
                // CultureStartup as its own predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "CoreUI",
                AfterTasks = "ConfigurationStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.CultureStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.DeviceInfoStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between ConfigurationStartup and AppLifeCycleStartup, with Scheduler
                // Unknown and Normal level. AppLifeCycleStartup is the simple name of both a Cloud
                // and a Shell type.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                BeforeTasks = "AppLifeCycleStartup",
                AfterTasks = "ConfigurationStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.DeviceInfoStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.DispatcherExceptionStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after LogStartup, with YieldLast, and before Foundation. ExceptionStartup
                // has the same neighbours but no Scheduler. LogStartup itself follows
                // ENBasicInfoStartup, giving the chain ENBasicInfoStartup, LogStartup, then these
                // two.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                AfterTasks = "LogStartup",
                BeforeTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.DispatcherExceptionStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.DllDirectoryStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only a successor, ENApiStartup, is given, with no predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.DllDirectoryStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.EasiPluginCollectStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between PrepareExtensionStartup and LoadExtensionStartup, neither of
                // which is the simple name of a type here. ManagedExtensionToolsStartup also names
                // LoadExtensionStartup, as its predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "LoadExtensionStartup",
                AfterTasks = "PrepareExtensionStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.EasiPluginCollectStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ENBasicInfoStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Like ContainerStartup, only a successor (Foundation) is given and no
                // predecessor. Many entries list ENBasicInfoStartup in AfterTasks or
                // AfterTaskList.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.ENBasicInfoStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ExceptionStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same neighbours as DispatcherExceptionStartup, after LogStartup and before
                // Foundation, but it leaves Scheduler at its initial value.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                AfterTasks = "LogStartup",
                BeforeTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.ExceptionStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ExecutableOperationServiceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between CoreUI and UI at Middle level, one of four Middle entries.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                AfterTasks = "CoreUI",
                BeforeTasks = "UI",
                CriticalLevel = Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Middle
            }, () => new global::Sytazo.EasiNote.Tasks.ExecutableOperationServiceStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.FixDellNahimicOSDStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same window and level as the other after-AppReady, before-StartupCompleted
                // entries, tagged AssemblyApi.
                BeforeTasks = "StartupCompleted",
                AfterTasks = "AppReady",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.FixDellNahimicOSDStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.GraphicsPerformancePreferenceTask), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // The only entry in the Tasks namespace tagged Api alone; its Tasks neighbours use
                // AssemblyApi, and SoftwareAuthStartup uses both. It sits between CoreUI and
                // LaunchStartup, like CloudClassroomStartup.
                BeforeTasks = "LaunchStartup",
                AfterTasks = "CoreUI",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.GraphicsPerformancePreferenceTask()),
            new(typeof(global::Sytazo.EasiNote.Shell.Tasks.IntelligentServiceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // The type lives in Shell.Tasks, although this entry sits among the Tasks entries
                // and is tagged AssemblyApi. Its predecessor, AccountServiceStartup, is the simple
                // name of both a Cloud and a Shell type.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                BeforeTasks = "CoreUI",
                AfterTasks = "AccountServiceStartup"
            }, () => new global::Sytazo.EasiNote.Shell.Tasks.IntelligentServiceStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.IpcInitStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Three predecessors, ENBasicInfoStartup, ContainerStartup and
                // ConfigurationStartup, and the successor ENApiStartup. ShellMcpServerStartup and
                // IpcReadyStartup both name IpcInitStartup as a predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "ENApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ContainerStartup",
                    "ConfigurationStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.IpcInitStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.IPCLinkInitializeStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same successor and category as IpcInitStartup, but without ConfigurationStartup
                // among its predecessors. Both AccountServiceStartup types,
                // IPCClientLinkBindingServerAsyncStartup and WebServiceStartup name it as a
                // predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "ENApiStartup",
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "ContainerStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.IPCLinkInitializeStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.IpcReadyStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after IpcInitStartup and ConfigurationStartup and before Foundation.
                // ShellMcpServerStartup names it as a successor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                AfterTaskList = new string[]
                {
                    "IpcInitStartup",
                    "ConfigurationStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.IpcReadyStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.LaunchStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between CoreUI and UI, with YieldLast. Several entries name LaunchStartup
                // as a successor (CloudClassroomStartup, PluginLoadStartup, ShellStorageStartup,
                // ViewModelStartup), and AppReadyStartup and MainWindowStartup name it as a
                // predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                AfterTasks = "CoreUI",
                BeforeTasks = "UI",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.LaunchStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.LogStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ENBasicInfoStartup and before Foundation.
                // DispatcherExceptionStartup and ExceptionStartup both name LogStartup as their
                // predecessor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                AfterTasks = "ENBasicInfoStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.LogStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.MainWindowStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same neighbours as AppReadyStartup: after LaunchStartup and before
                // StartupCompleted.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "LaunchStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.MainWindowStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ManagedExtensionToolsStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after LoadExtensionStartup and before UI, at Normal level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "UI",
                AfterTasks = "LoadExtensionStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.ManagedExtensionToolsStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.MyouStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ENApiStartup and before StartupCompleted, at High level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "ENApiStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.MyouStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.PptxToEnbxStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between UI and StartupCompleted at High level; it writes BeforeTasks
                // first in the initializer.
                BeforeTasks = "StartupCompleted",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                AfterTasks = "UI",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.PptxToEnbxStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.RemoteCooperationStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same after-AppReady, before-StartupCompleted window at Normal level, with
                // Scheduler Unknown written out.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.Unknown,
                BeforeTasks = "StartupCompleted",
                AfterTasks = "AppReady",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.RemoteCooperationStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ResourceRelationStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after CoreUI and before ViewModelStartup. ViewModelStartup's own
                // neighbours are Foundation and LaunchStartup, and TeachingPlanStartup also comes
                // before it.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "ViewModelStartup",
                AfterTasks = "CoreUI",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.ResourceRelationStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.SoftwareAuthStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Sets both AfterTasks and AfterTaskList: the string holds ENApi and
                // AccountService joined by a semicolon, and the array holds ENApiStartup and
                // AccountServiceStartup. The initializer assigns them in written order, string
                // first, then array. Categories, written last, ORs Api and AssemblyApi.
                BeforeTasks = "UI",
                AfterTasks = "ENApi;AccountService",
                AfterTaskList = new string[]
                {
                    "ENApiStartup",
                    "AccountServiceStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High,
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.Api | global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi
            }, () => new global::Sytazo.EasiNote.Tasks.SoftwareAuthStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.SoftwareRenderModeStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Only BeforeTasks CoreUI is given, with no predecessor.
                BeforeTasks = "CoreUI",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.SoftwareRenderModeStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.StartupResultReporterStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after ContainerStartup and before CoreUI, at Normal level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "CoreUI",
                AfterTasks = "ContainerStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.StartupResultReporterStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.TeachingPlanStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after Foundation and before ViewModelStartup, which
                // ResourceRelationStartup also names as its successor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "ViewModelStartup",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.TeachingPlanStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.TracerStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Same neighbours, category and level as LogStartup: after ENBasicInfoStartup and
                // before Foundation.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "Foundation",
                AfterTasks = "ENBasicInfoStartup",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.TracerStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.UIFrozenDetectionStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between UI and StartupCompleted, with YieldLast and Normal level; its
                // initializer writes AfterTasks first.
                AfterTasks = "UI",
                BeforeTasks = "StartupCompleted",
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.UIFrozenDetectionStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.UIItemExportStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed between Foundation and UI, with YieldLast and Normal level.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                Scheduler = global::Sytazo.EasiNote.Startup.Core.StartupScheduler.YieldLast,
                BeforeTasks = "UI",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.Normal
            }, () => new global::Sytazo.EasiNote.Tasks.UIItemExportStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.ViewModelStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // Placed after Foundation and before LaunchStartup. ResourceRelationStartup and
                // TeachingPlanStartup both name ViewModelStartup as their successor.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTasks = "LaunchStartup",
                AfterTasks = "Foundation",
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.ViewModelStartup()),
            new(typeof(global::Sytazo.EasiNote.Tasks.WebServiceStartup), new global::Sytazo.EasiNote.Startup.Core.StartupTaskAttribute()
            {
                // The only entry that uses the array form on both sides. Both
                // AccountServiceStartup types also list ENBasicInfoStartup and
                // IPCLinkInitializeStartup among their predecessors, so these constraints agree
                // with placing this task between those two names and AccountServiceStartup.
                Categories = global::Sytazo.EasiNote.Startup.Core.StartupCategory.AssemblyApi,
                BeforeTaskList = new string[]
                {
                    "AccountServiceStartup"
                },
                AfterTaskList = new string[]
                {
                    "ENBasicInfoStartup",
                    "IPCLinkInitializeStartup"
                },
                CriticalLevel = global::Sytazo.EasiNote.Startup.Core.StartupCriticalLevel.High
            }, () => new global::Sytazo.EasiNote.Tasks.WebServiceStartup())
        };
    }
}
