/*
 * Runs the real startup task graph of two assemblies through StartupManager without running any
 * real task body. NewManager keeps the exported metadata whose categories match the mode and
 * copies each attribute. It installs the copies as TestExport.Override with a factory that builds
 * a Recorder, which enqueues its node name into a static queue when it starts. The theory builds
 * dependency edges from each task's before and after names plus the chain of ordering nodes. It
 * then runs the manager and checks that every task reachable along those edges started later.
 * Override and Recorder.Started are static, so each test resets them.
 */
using System.Collections.Concurrent;
using dotnetCampus.Telescope;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote.Startup.Core;
using TestExport = dotnetCampus.Telescope.__AttributedTypesExport__;

namespace Tests.Startup;

/// <summary>
/// The program's real Telescope exports (003's and EasiNote.Utils'), run by the startup manager in each mode with every
/// task replaced by one that records when it starts, so no WPF runs.
/// </summary>
[Collection(nameof(StartupManagerTests))]
public class TelescopeExportTests
{
    /// <summary>
    /// Consecutive names become ordering edges, Foundation to CoreUI to UI to StartupCompleted.
    /// </summary>
    private static readonly string[] Chain = { "Foundation", "CoreUI", "UI", "StartupCompleted" };

    /// <summary>
    /// Creates each assembly's generated exporter and joins their task metadata in the order of the
    /// assembly array.
    /// </summary>
    private static List<AttributedTypeMetadata<StartupTask, StartupTaskAttribute>> RealExport() =>
        new[] { typeof(Sytazo.EasiNote.Program).Assembly, typeof(StartupManager).Assembly }
            .Select(a => (ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>) Activator.CreateInstance(a.GetType("dotnetCampus.Telescope.__AttributedTypesExport__")!)!)
            .SelectMany(e => e.ExportAttributeTypes())
            .ToList();

    /// <summary>
    /// Trims a name and maps it to the manager's node name, so names read from attributes compare
    /// equal to names built from RealType.Name.
    /// </summary>
    private static string Node(string name) => StartupManager.GetNodeName(name.Trim());

    /// <summary>
    /// Splits the semicolon-separated string and each entry of the list into node names, and null
    /// inputs count as empty. For example, "A;B" with ["C"] gives the nodes for A, B and C. Empty
    /// pieces are dropped from the string only.
    /// </summary>
    private static IEnumerable<string> Names(string? names, string[]? list) =>
        (names ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries).Concat((list ?? Array.Empty<string>()).SelectMany(l => l.Split(';'))).Select(Node);

    private sealed class Recorder : StartupTask
    {
        /// <summary>
        /// A single queue is shared by all Recorder instances and all tests. Enqueue order is taken
        /// as start order, and the queue is concurrent because tasks may run on different threads.
        /// </summary>
        public static ConcurrentQueue<string> Started { get; } = new();

        private readonly string _name;

        public Recorder(string name) => _name = name;

        protected override async Task RunAsync(IStartupContext context)
        {
            // Records before yielding, so the queue position reflects when the task began, not
            // when it finished.
            Started.Enqueue(_name);
            await Task.Yield();
        }
    }

    private static (StartupManager Manager, List<AttributedTypeMetadata<StartupTask, StartupTaskAttribute>> Tasks) NewManager(StartupCategory mode, List<Exception?> fatal)
    {
        // Keeps the tasks whose Categories share at least one flag with the mode.
        var tasks = RealExport().Where(m => (m.Attribute.Categories & mode) != 0).ToList();
        // The new attributes carry only the category, criticality and ordering fields, and every
        // factory returns a Recorder named by the real type's node name.
        TestExport.Override = tasks.Select(m => new AttributedTypeMetadata<StartupTask, StartupTaskAttribute>(m.RealType, new StartupTaskAttribute
        {
            Categories = m.Attribute.Categories,
            CriticalLevel = m.Attribute.CriticalLevel,
            BeforeTasks = m.Attribute.BeforeTasks,
            AfterTasks = m.Attribute.AfterTasks,
            BeforeTaskList = m.Attribute.BeforeTaskList,
            AfterTaskList = m.Attribute.AfterTaskList,
        }, () => new Recorder(Node(m.RealType.Name)))).ToArray();
        // A configuration file with a new GUID name keeps runs from sharing state. The fatal
        // callback collects exceptions into the caller's list so the test can assert on them
        // afterwards.
        var manager = new StartupManager(new StartupLogger(), ConfigurationFactory.FromFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fkv")), e =>
            {
                fatal.Add(e);
                return Task.CompletedTask;
            })
            .ConfigAssemblies(typeof(TelescopeExportTests).Assembly)
            .UseCriticalNodes(Chain)
            .SelectNodes(mode);
        return (manager, tasks);
    }

    [Theory]
    [InlineData(StartupCategory.Display | StartupCategory.Edit, 59)]
    [InlineData(StartupCategory.Api, 62)]
    public async Task EachModeStartsEveryTaskAfterTheTasksItDependsOn(StartupCategory mode, int count)
    {
        var fatal = new List<Exception?>();
        var (manager, tasks) = NewManager(mode, fatal);
        var names = tasks.Select(m => Node(m.RealType.Name)).ToHashSet();
        // The number of distinct node names is pinned per mode, so adding a task to that mode or
        // removing one changes it.
        Assert.Equal(count, names.Count);

        // Every before/after name is a task of this mode or an ordering node, but the CEF browser's task (not in this program).
        var edges = new List<(string From, string To)>();
        // Chain edges are added so that reachability also passes through the ordering nodes.
        for (var i = 1; i < Chain.Length; i++) edges.Add((Chain[i - 1], Chain[i]));
        foreach (var m in tasks)
        {
            var a = m.Attribute;
            // An after-name n means n must start first, giving the edge n to task. A before-name
            // gives the edge task to n.
            edges.AddRange(Names(a.AfterTasks, a.AfterTaskList).Select(n => (n, Node(m.RealType.Name))));
            edges.AddRange(Names(a.BeforeTasks, a.BeforeTaskList).Select(n => (Node(m.RealType.Name), n)));
        }

        var known = names.Concat(Chain).ToHashSet();
        // The only endpoint outside this mode's tasks and the chain may be CefBrowserAsync, so any
        // other unknown name fails here.
        Assert.Equal(new[] { "CefBrowserAsync" }, edges.SelectMany(e => new[] { e.From, e.To }).Where(n => !known.Contains(n)).Distinct().OrderBy(n => n));

        Recorder.Started.Clear();
        // Run is waited for with a 30-second bound and then StartupCompleted is awaited, so the
        // queue is complete before it is read.
        Assert.True(manager.Run().Wait(TimeSpan.FromSeconds(30)));
        await manager.WaitStartupTaskAsync("StartupCompleted").WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Empty(fatal);
        // Maps each name to its start position, and ToDictionary throws if one name was enqueued
        // twice.
        var order = Recorder.Started.Select((name, index) => (name, index)).ToDictionary(x => x.name, x => x.index);
        // Every task of the mode started, and no other task did.
        Assert.Equal(names.OrderBy(n => n), order.Keys.OrderBy(n => n));

        // Whatever a task reaches through the before/after names and the ordering nodes starts after it.
        var next = edges.Where(e => known.Contains(e.From) && known.Contains(e.To)).ToLookup(e => e.From, e => e.To);
        // A depth-first search from each task over the edges between known nodes collects every
        // node it can reach.
        foreach (var from in names)
        {
            var reached = new HashSet<string>();
            var stack = new Stack<string>(next[from]);
            while (stack.Count > 0)
            {
                var n = stack.Pop();
                // Only nodes added for the first time are expanded, so a cycle cannot loop
                // forever.
                if (reached.Add(n)) foreach (var m in next[n]) stack.Push(m);
            }

            // A task that reaches itself would mean a cycle in the ordering.
            Assert.DoesNotContain(from, reached);
            foreach (var to in reached.Where(names.Contains))
            {
                // Only task nodes are compared, because chain nodes have no recorded start.
                Assert.True(order[from] < order[to], $"{to} started before {from}");
            }
        }

        // Clears the static override that NewManager set.
        TestExport.Override = null;
    }

    [Fact]
    public async Task TheCloudAppWaitsForTheAppLifeCycleTask()
    {
        var fatal = new List<Exception?>();
        var (manager, _) = NewManager(StartupCategory.Api, fatal);
        Recorder.Started.Clear();

        // Run goes onto the thread pool so the test can await the AppLifeCycle node while Run is
        // still going.
        var run = Task.Run(() => manager.Run());
        await manager.WaitStartupTaskAsync("AppLifeCycle").WaitAsync(TimeSpan.FromSeconds(30));

        // The AppLifeCycle recorder has started by the time its node completes.
        Assert.Contains("AppLifeCycle", Recorder.Started);
        Assert.True(run.Wait(TimeSpan.FromSeconds(30)));
        TestExport.Override = null;
    }
}
