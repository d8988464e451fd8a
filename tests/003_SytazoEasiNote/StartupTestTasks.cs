/*
 * Supplies the task set for StartupManagerTests. It consists of an exporter under the Telescope
 * type name, plus RecordingTask subclasses that log their type name when they start. The
 * attributes link tasks by name, with or without the Startup suffix, to the manager's nodes
 * Foundation, CoreUI, UI and StartupCompleted. They also set each task's categories and critical
 * level.
 */
using System.Collections.Concurrent;
using Sytazo.EasiNote.Startup.Core;
using Tests.Startup;

namespace dotnetCampus.Telescope
{
    /// <summary>
    /// The test assembly's Telescope export, found by the startup manager like the program's own.
    /// </summary>
    public class __AttributedTypesExport__ : ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>
    {
        /// <summary>
        /// When set, exported instead of the test tasks (the program's export with recording tasks).
        /// </summary>
        public static AttributedTypeMetadata<StartupTask, StartupTaskAttribute>[]? Override { get; set; }

        /// <summary>
        /// Override replaces the whole list when it is set. The chain: First comes before
        /// Foundation. Second comes after First and before the CoreUI feature node. Value sits
        /// between CoreUI and UI. Reader comes after Value and Second, named in one ';'-separated
        /// entry. Slow sits between UI and StartupCompleted and is not critical. Cloud, Failing and
        /// AfterFailing follow each other in Api only.
        /// </summary>
        AttributedTypeMetadata<StartupTask, StartupTaskAttribute>[] ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>.ExportAttributeTypes() => Override ?? new[]
        {
            Entry<FirstStartup>(new() { Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "Foundation" }),
            Entry<SecondStartup>(new() { CriticalLevel = StartupCriticalLevel.High, AfterTasks = "First", BeforeTasks = StartupTask.TaskNames_CoreUIFeature }),
            Entry<ValueStartup>(new() { CriticalLevel = StartupCriticalLevel.High, AfterTasks = "CoreUI", BeforeTaskList = new[] { "UI" } }),
            Entry<ReaderStartup>(new() { CriticalLevel = StartupCriticalLevel.High, AfterTaskList = new[] { "ValueStartup;SecondStartup" }, BeforeTasks = "UI" }),
            Entry<SlowStartup>(new() { AfterTasks = "UI", BeforeTasks = "StartupCompleted" }),
            Entry<EditOnlyStartup>(new() { Categories = StartupCategory.Edit, CriticalLevel = StartupCriticalLevel.High }),
            Entry<CloudStartup>(new() { Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "First" }),
            Entry<FailingStartup>(new() { Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "Cloud" }),
            Entry<AfterFailingStartup>(new() { Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "Failing" }),
        };

        /// <summary>
        /// Pairs the attribute with a factory, so the task is only built when the manager needs it.
        /// </summary>
        private static AttributedTypeMetadata<StartupTask, StartupTaskAttribute> Entry<T>(StartupTaskAttribute attribute) where T : StartupTask, new() =>
            new(typeof(T), attribute, () => new T());
    }
}

namespace Tests.Startup
{
    /// <summary>
    /// Started is static and shared by every test, so Run clears it first. The concurrent queue
    /// lets tasks record their start concurrently.
    /// </summary>
    public abstract class RecordingTask : StartupTask
    {
        public static ConcurrentQueue<string> Started { get; } = new();

        protected override Task RunAsync(IStartupContext context)
        {
            // Records the name of the concrete subclass, which is what the tests compare against.
            Started.Enqueue(GetType().Name);
            return CompletedTask;
        }
    }

    public class FirstStartup : RecordingTask { }

    public class SecondStartup : RecordingTask { }

    public class EditOnlyStartup : RecordingTask { }

    public class CloudStartup : RecordingTask { }

    public class AfterFailingStartup : RecordingTask { }

    public class ValueStartup : RecordingTask, IStartupValueProvider<string>
    {
        public string ProvideValue() => "from " + nameof(ValueStartup);
    }

    public class ReaderStartup : RecordingTask
    {
        public static string? Fetched { get; private set; }

        protected override Task RunAsync(IStartupContext context)
        {
            // Reads the value that ValueStartup provides. Reader is declared after ValueStartup,
            // so that value already exists.
            Fetched = FetchValue<ValueStartup, string>();
            return base.RunAsync(context);
        }
    }

    /// <summary>
    /// Not critical (Normal): later nodes do not wait for it to finish.
    /// </summary>
    public class SlowStartup : RecordingTask
    {
        /// <summary>
        /// Before each run the test sets a fresh source here. RunAsync records the start first and
        /// then waits on the gate, so the task stays unfinished until the test sets the result.
        /// </summary>
        public static TaskCompletionSource Gate { get; set; } = new();

        protected override async Task RunAsync(IStartupContext context)
        {
            await base.RunAsync(context);
            await Gate.Task;
        }
    }

    public class FailingStartup : RecordingTask
    {
        /// <summary>
        /// Throws synchronously, before base.RunAsync, so this task never shows up in Started.
        /// </summary>
        protected override Task RunAsync(IStartupContext context) => throw new InvalidOperationException("broken");
    }
}
