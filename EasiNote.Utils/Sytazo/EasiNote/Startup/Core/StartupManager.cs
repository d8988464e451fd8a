/*
 * Builds a dependency graph from named critical nodes (which carry no task) and from startup tasks
 * found through each configured assembly's generated Telescope exporter, then runs it. The
 * configuration calls only fill lists and must come before Run, which reads them once in
 * BuildGraph. Run orders the nodes with dependencies first and chains each node's Task<bool> to
 * its dependencies' results. A false result propagates, so everything downstream of a failed
 * critical task or a skipped node is skipped too. Per-name completion sources back
 * WaitStartupTaskAsync and may exist before the graph does. FatalAsync ensures the fatal callback
 * runs at most once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using dotnetCampus.Telescope;
using Sytazo.Composition;
using Sytazo.Configurations.Core;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动管理器。从 <see cref="ConfigAssemblies"/> 的每个程序集的 Telescope 导出（dotnetCampus.Telescope.__AttributedTypesExport__）
    /// 取得启动任务，选出 <see cref="SelectNodes"/> 的类别的任务，与关键结点（不对应任务的虚拟结点）一起排成依赖图，
    /// 每个任务在它依赖的结点放行之后开始。结点名是任务类名去掉 "Startup" 后缀，引用时带不带后缀都可以。
    /// 关键任务失败时调用启动失败的处理，依赖它的任务不再运行
    /// </summary>
    public class StartupManager
    {
        private const string Suffix = "Startup";

        private readonly StartupLogger _logger;
        private readonly StartupContext _context;
        private readonly Func<Exception?, Task> _onFatal;
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly List<string> _virtualNodes = new List<string>();
        private readonly List<(string From, string To)> _edges = new List<(string From, string To)>();
        private readonly List<(StartupCategory Category, StartupTaskBuilder Builder)> _categoryRules = new List<(StartupCategory, StartupTaskBuilder)>();
        /// <summary>
        /// Keyed by node name. A waiter can create an entry before its node exists; BuildGraph
        /// later fails the entries whose names are not in the graph.
        /// </summary>
        private readonly ConcurrentDictionary<string, TaskCompletionSource> _completions = new ConcurrentDictionary<string, TaskCompletionSource>(StringComparer.Ordinal);
        /// <summary>
        /// All bits are set, so every category matches until SelectNodes narrows it.
        /// </summary>
        private StartupCategory _selectedCategories = (StartupCategory) ~0;
        /// <summary>
        /// Null until BuildGraph finishes. WaitStartupTaskAsync skips its name check while this is
        /// null, and GetTask throws while it is null.
        /// </summary>
        private Dictionary<string, Node>? _nodes;
        /// <summary>
        /// Stays 0 until the first fatal failure; it is switched through Interlocked so that
        /// concurrent failures report only once.
        /// </summary>
        private int _isFatal;

        public StartupManager(StartupLogger logger, FileConfigurationRepo configuration, Func<Exception?, Task> onFatal)
        {
            _logger = logger;
            _context = new StartupContext(configuration);
            _onFatal = onFatal;
        }

        /// <summary>
        /// 从这些程序集的 Telescope 导出中取得启动任务
        /// </summary>
        public StartupManager ConfigAssemblies(params Assembly[] assemblies)
        {
            // Skips assemblies already added as well as repeats within the same call.
            _assemblies.AddRange(assemblies.Where(a => !_assemblies.Contains(a)).Distinct());
            return this;
        }

        /// <summary>
        /// 加入按顺序相连的关键结点：每个结点在前一个之后
        /// </summary>
        public StartupManager UseCriticalNodes(params string[] nodes)
        {
            // Each adjacent pair becomes an edge, so (A, B, C) yields A→B and B→C. These names are
            // stored as written, without the suffix stripping that Split applies.
            for (var i = 0; i < nodes.Length; i++)
            {
                AddVirtualNode(nodes[i]);
                if (i > 0)
                {
                    _edges.Add((nodes[i - 1], nodes[i]));
                }
            }

            return this;
        }

        /// <summary>
        /// 加入关键结点 <paramref name="node"/>，排在 <paramref name="afterTasks"/> 之后、<paramref name="beforeTasks"/> 之前
        /// </summary>
        public StartupManager AddCriticalNodes(string node, string beforeTasks, string afterTasks)
        {
            AddVirtualNode(node);
            // Each ';'-separated name in afterTasks becomes an edge into node. A null or empty
            // string adds no edges.
            _edges.AddRange(Split(afterTasks).Select(after => (after, node)));
            _edges.AddRange(Split(beforeTasks).Select(before => (node, before)));
            return this;
        }

        /// <summary>
        /// 给只属于 <paramref name="category"/> 的启动任务统一加上排序
        /// </summary>
        public StartupManager ForStartupTasksOfCategory(StartupCategory category, Action<StartupTaskBuilder> build)
        {
            // build runs now and fills the builder; the rule it describes is only applied later,
            // in BuildGraph.
            var builder = new StartupTaskBuilder();
            build(builder);
            _categoryRules.Add((category, builder));
            return this;
        }

        /// <summary>
        /// 只运行类别与 <paramref name="categories"/> 相交的启动任务；不调用时运行全部
        /// </summary>
        public StartupManager SelectNodes(StartupCategory categories)
        {
            // Tested with a bitwise AND against each task's Categories, so passing 0 selects no
            // tasks at all.
            _selectedCategories = categories;
            return this;
        }

        /// <summary>
        /// 运行启动。关键任务都完成、其余任务都开始之后完成；不会抛出异常，失败交给启动失败的处理
        /// </summary>
        public async Task Run()
        {
            try
            {
                // BuildGraph throws on duplicate node names and Sort throws on a cycle; both end
                // in the catch below.
                var nodes = BuildGraph();
                var released = new Dictionary<string, Task<bool>>(StringComparer.Ordinal);
                // Sort places every dependency earlier in the list, so released[d] is already
                // filled when the ToArray runs.
                foreach (var node in Sort(nodes))
                {
                    released[node.TaskName] = RunNodeAsync(node, node.Dependencies.Select(d => released[d]).ToArray());
                }

                // A non-critical node's Task<bool> completes once the task has started. Run
                // therefore does not wait for non-critical work, and tasks still running here are
                // missing from the report's items.
                await Task.WhenAll(released.Values).ConfigureAwait(false);
                // The graph already passed Sort once, so this second call just reproduces the run
                // order for the report.
                Report(_logger.CreateReport(Sort(nodes)));
            }
            catch (Exception e)
            {
                _logger.Error("Startup failed.", e);
                // Fails every completion not yet set, including those for nodes that never got to
                // run.
                foreach (var completion in _completions.Values)
                {
                    completion.TrySetException(e);
                }

                await FatalAsync(e).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// 等待名为 <paramref name="taskName"/> 的任务或关键结点完成
        /// </summary>
        public Task WaitStartupTaskAsync(string taskName)
        {
            // Normalizes the name, so "UIStartup" and "UI" wait on the same node. Before the graph
            // is built, any name is accepted and its completion is created early.
            var name = GetNodeName(taskName);
            if (_nodes != null && !_nodes.ContainsKey(name))
            {
                return Task.FromException(new InvalidOperationException($"No startup task or node is named {taskName}."));
            }

            return GetCompletion(name).Task;
        }

        /// <summary>
        /// Matches on the exact runtime type, so asking for a base type does not find a derived
        /// task. It also throws before BuildGraph has run.
        /// </summary>
        internal StartupTask GetTask(Type taskType) =>
            _nodes?.Values.FirstOrDefault(n => n.Task?.GetType() == taskType)?.Task
            ?? throw new InvalidOperationException($"{taskType.Name} is not a task of this startup.");

        /// <summary>
        /// Strips one trailing "Startup": "ContainerStartup" becomes "Container". A name that is
        /// exactly "Startup" stays as it is, because the name must be longer than the suffix.
        /// </summary>
        internal static string GetNodeName(string name) =>
            name.Length > Suffix.Length && name.EndsWith(Suffix, StringComparison.Ordinal) ? name.Substring(0, name.Length - Suffix.Length) : name;

        /// <summary>
        /// "ENBasicInfoStartup; UI" yields "ENBasicInfo" and "UI": entries are trimmed after
        /// splitting, and the suffix is stripped from each one.
        /// </summary>
        private static IEnumerable<string> Split(string? names) =>
            (names ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => GetNodeName(n.Trim()));

        private void AddVirtualNode(string node)
        {
            if (!_virtualNodes.Contains(node))
            {
                _virtualNodes.Add(node);
            }
        }

        private Dictionary<string, Node> BuildGraph()
        {
            var nodes = new Dictionary<string, Node>(StringComparer.Ordinal);
            // Virtual nodes go in first, so a task whose stripped class name equals one of them
            // hits the duplicate error below.
            foreach (var name in _virtualNodes)
            {
                nodes[name] = new Node(name, null, null);
            }

            // Each assembly's compile-time exporter is created by reflection. An assembly without
            // that type, or whose exporter has a different generic shape, contributes no tasks.
            var tasks = _assemblies.Select(a => a.GetType("dotnetCampus.Telescope.__AttributedTypesExport__"))
                .Select(t => t == null ? null : Activator.CreateInstance(t) as ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>)
                .SelectMany(e => e?.ExportAttributeTypes() ?? Array.Empty<AttributedTypeMetadata<StartupTask, StartupTaskAttribute>>())
                .Where(m => (m.Attribute.Categories & _selectedCategories) != 0);
            foreach (var metadata in tasks)
            {
                var name = GetNodeName(metadata.RealType.Name);
                if (nodes.ContainsKey(name))
                {
                    throw new InvalidOperationException($"Two startup nodes are named {name}.");
                }

                // Creator builds the instance. Manager is set here so that FetchValue can later
                // reach sibling tasks through GetTask.
                var task = metadata.Creator();
                task.Manager = this;
                nodes[name] = new Node(name, task, metadata.Attribute);
            }

            // Works on a copy so that attribute-derived edges are never added to _edges.
            var edges = new List<(string From, string To)>(_edges);
            foreach (var node in nodes.Values.Where(n => n.Attribute != null))
            {
                var attribute = node.Attribute!;
                // AfterTasks and AfterTaskList are merged, and each list entry may itself hold
                // ';'-separated names.
                var after = Split(attribute.AfterTasks).Concat((attribute.AfterTaskList ?? Array.Empty<string>()).SelectMany(Split));
                var before = Split(attribute.BeforeTasks).Concat((attribute.BeforeTaskList ?? Array.Empty<string>()).SelectMany(Split));
                // A rule applies only when all of the task's category bits lie inside the rule's
                // category. A task of A|B matches a rule for A|B or A|B|C, but not one for A
                // alone.
                foreach (var (category, builder) in _categoryRules.Where(r => (attribute.Categories & ~r.Category) == 0))
                {
                    after = after.Concat(builder.Dependencies.SelectMany(Split));
                    before = before.Concat(builder.FollowTasks.SelectMany(Split));
                }

                edges.AddRange(after.Select(a => (a, node.TaskName)));
                edges.AddRange(before.Select(b => (node.TaskName, b)));
            }

            // Distinct drops repeated pairs, so an edge to an unknown node is warned about only
            // once.
            foreach (var (from, to) in edges.Distinct())
            {
                // An edge is kept only when both ends exist in this run. For example, a dependency
                // on a task filtered out by SelectNodes is dropped with a warning instead of
                // blocking.
                if (nodes.ContainsKey(from) && nodes.TryGetValue(to, out var target))
                {
                    target.Dependencies.Add(from);
                }
                else
                {
                    _logger.Warn($"The order {from} → {to} names a node that is not in this startup; it is ignored.");
                }
            }

            // From here on, WaitStartupTaskAsync rejects unknown names at once; completions
            // created earlier for such names are failed below.
            _nodes = nodes;
            foreach (var waited in _completions.Keys.Where(k => !nodes.ContainsKey(k)))
            {
                _completions[waited].TrySetException(new InvalidOperationException($"No startup task or node is named {waited}."));
            }

            return nodes;
        }

        /// <summary>
        /// 依赖在前的顺序；有环时抛出 <see cref="InvalidOperationException"/>
        /// </summary>
        private static List<Node> Sort(Dictionary<string, Node> nodes)
        {
            // Layered ordering: each round takes every pending node whose dependencies are all
            // done. Edges A→B, A→C and B→C give the rounds [A], [B], [C]; within a round, order
            // follows dictionary enumeration.
            var sorted = new List<Node>();
            var done = new HashSet<string>(StringComparer.Ordinal);
            var pending = nodes.Values.ToList();
            while (pending.Count > 0)
            {
                var ready = pending.Where(n => n.Dependencies.All(done.Contains)).ToList();
                // Nodes remain but none became ready, so each remaining node is on a cycle or
                // waits on one. The message lists all of them.
                if (ready.Count == 0)
                {
                    throw new InvalidOperationException("The startup tasks depend on each other in a cycle: " + string.Join(", ", pending.Select(n => n.TaskName)));
                }

                sorted.AddRange(ready);
                pending.RemoveAll(ready.Contains);
                done.UnionWith(ready.Select(n => n.TaskName));
            }

            return sorted;
        }

        private async Task<bool> RunNodeAsync(Node node, Task<bool>[] dependencies)
        {
            // Fetched or created before awaiting, so an early waiter and this node share one
            // completion.
            var completion = GetCompletion(node.TaskName);
            // Any false from a dependency means a critical task upstream failed or an upstream
            // node was skipped. This node is then skipped and its waiters fail.
            if (!(await Task.WhenAll(dependencies).ConfigureAwait(false)).All(ok => ok))
            {
                completion.TrySetException(new InvalidOperationException($"{node.TaskName} did not run: a task it depends on failed."));
                return false;
            }

            // Virtual nodes have no task; they complete as soon as all of their dependencies have
            // released.
            if (node.Task == null)
            {
                completion.TrySetResult();
                return true;
            }

            Task running;
            try
            {
                // The awaited value is the task's own inner Task, which is still running. A throw
                // while starting becomes a faulted task, so FinishAsync handles both cases the
                // same way.
                running = await StartAsync(node).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                running = Task.FromException(e);
            }

            var finished = FinishAsync(node, running, completion);
            // Critical nodes release their dependents only after finishing successfully.
            // Non-critical nodes release them right after starting, so their failure never reaches
            // dependents.
            return !node.IsCritical || await finished.ConfigureAwait(false);
        }

        private Task<Task> StartAsync(Node node)
        {
            // Runs on the chosen thread: it records the thread and start time there, and a null
            // from RunTaskAsync counts as already done.
            Task Start()
            {
                node.ThreadName = StartupLogger.CurrentThreadName;
                node.StartTimestamp = _logger.RecordStart(node.TaskName);
                return node.Task!.RunTaskAsync(_context) ?? Task.CompletedTask;
            }

            // Attribute is non-null because only task nodes reach this point. Five scheduler
            // values go to the WPF dispatcher; all the others, including the default Unknown, use
            // the thread pool.
            return node.Attribute!.Scheduler is StartupScheduler.YieldLast or StartupScheduler.MainThread or StartupScheduler.UIThread
                or StartupScheduler.Foreground or StartupScheduler.ForegroundExecutor
                ? StartOnMainThread(Start)
                : Task.Factory.StartNew(Start, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
        }

        /// <summary>
        /// InvokeAsync queues start on the application's dispatcher, and its Task yields the inner
        /// Task that start returns.
        /// </summary>
        private static Task<Task> StartOnMainThread(Func<Task> start) => Application.Current.Dispatcher.InvokeAsync(start).Task;

        private async Task<bool> FinishAsync(Node node, Task running, TaskCompletionSource completion)
        {
            try
            {
                // Waits for the task's own work to end, not just for it to start.
                await running.ConfigureAwait(false);
                // Only successful tasks get a timing entry; failures are logged below instead.
                _logger.RecordEnd(node.TaskName, node.ThreadName, node.StartTimestamp);
                completion.TrySetResult();
                return true;
            }
            catch (Exception e)
            {
                _logger.Error($"{node.TaskName} failed.", e);
                completion.TrySetException(e);
                // A non-critical failure only fails its own waiters and is logged; the rest of
                // startup continues.
                if (node.IsCritical)
                {
                    await FatalAsync(e).ConfigureAwait(false);
                }

                return false;
            }
        }

        /// <summary>
        /// Only the first caller swaps 0 to 1 and invokes onFatal. Later failures, whether from
        /// Run's catch or from other critical tasks, get a completed task.
        /// </summary>
        private Task FatalAsync(Exception exception) =>
            Interlocked.Exchange(ref _isFatal, 1) == 0 ? _onFatal(exception) : Task.CompletedTask;

        /// <summary>
        /// RunContinuationsAsynchronously keeps waiters' continuations from running inline on the
        /// thread that completes the source.
        /// </summary>
        private TaskCompletionSource GetCompletion(string name) =>
            _completions.GetOrAdd(name, _ => new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously));

        private void Report(StartupResultReport report)
        {
            IStartupResultReporter reporter;
            try
            {
                // An InvalidOperationException from this lookup skips reporting silently. Any
                // other exception propagates into Run's catch and is treated as a failed startup.
                reporter = Container.Current.Get<IStartupResultReporter>();
            }
            catch (InvalidOperationException)
            {
                return;
            }

            try
            {
                // Reporter exceptions are logged only; they never fail the startup.
                reporter.Report(report);
            }
            catch (Exception e)
            {
                _logger.Error("The startup result report failed.", e);
            }
        }

        /// <summary>
        /// One graph vertex. Both task and attribute are null for the critical nodes added by name.
        /// </summary>
        private sealed class Node : IStartupTaskWrapper
        {
            public Node(string taskName, StartupTask? task, StartupTaskAttribute? attribute)
            {
                TaskName = taskName;
                Task = task;
                Attribute = attribute;
            }

            public string TaskName { get; }

            public StartupTask? Task { get; }

            public StartupTaskAttribute? Attribute { get; }

            /// <summary>
            /// Nodes without an attribute, the virtual ones, are always critical, so they hold back
            /// dependents until everything before them finishes.
            /// </summary>
            public bool IsCritical => Attribute == null || Attribute.CriticalLevel >= StartupCriticalLevel.High;

            /// <summary>
            /// Names of the nodes that must release before this one runs; filled by BuildGraph.
            /// </summary>
            public HashSet<string> Dependencies { get; } = new HashSet<string>(StringComparer.Ordinal);

            /// <summary>
            /// Set on the thread that starts the task and read in FinishAsync when the timing is
            /// recorded.
            /// </summary>
            public string ThreadName { get; set; } = string.Empty;

            public long StartTimestamp { get; set; }
        }
    }
}
