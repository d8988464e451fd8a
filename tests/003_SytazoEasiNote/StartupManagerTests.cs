/*
 * Tests the startup manager's ordering, critical-node waiting, fatal error handling and cycle
 * detection. NewManager builds a manager on a fresh configuration file, with a fatal handler that
 * records its exceptions in _fatal. It also reads the tasks from this assembly and sets the base
 * critical nodes. Each test then adds nodes and selects categories before Run.
 */
using Sytazo.Configurations.Core;
using Sytazo.EasiNote.Startup.Core;

namespace Tests.Startup;

/// <summary>
/// The startup manager over the test assembly's own Telescope export (StartupTestTasks.cs).
/// </summary>
[Collection(nameof(StartupManagerTests))]
public class StartupManagerTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own list.
    /// </summary>
    private readonly List<Exception?> _fatal = new();

    private StartupManager NewManager() =>
        new StartupManager(new StartupLogger(), ConfigurationFactory.FromFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fkv")), e =>
            {
                _fatal.Add(e);
                return Task.CompletedTask;
            })
            .ConfigAssemblies(typeof(StartupManagerTests).Assembly)
            .UseCriticalNodes("Foundation", "CoreUI", "UI", "StartupCompleted");

    /// <summary>
    /// Clears the shared start log and runs with a 10 second limit, so a hang fails the test.
    /// Returns a copy of the task names in the order they started.
    /// </summary>
    private static List<string> Run(StartupManager manager)
    {
        RecordingTask.Started.Clear();
        Assert.True(manager.Run().Wait(TimeSpan.FromSeconds(10)));
        return RecordingTask.Started.ToList();
    }

    [Fact]
    public async Task ShellStartRunsItsTasksAfterWhatTheyDependOn()
    {
        SlowStartup.Gate = new TaskCompletionSource();
        var manager = NewManager()
            .AddCriticalNodes("Display", "StartupCompleted", "UI")
            .ForStartupTasksOfCategory(StartupCategory.Edit, builder => builder.AddDependencies("Display"))
            .SelectNodes(StartupCategory.Display | StartupCategory.Edit);

        var started = Run(manager);

        // Api tasks belong to the cloud start only; a task named with or without "Startup" is found.
        Assert.DoesNotContain(nameof(CloudStartup), started);
        Assert.Equal(new[] { nameof(FirstStartup), nameof(SecondStartup), nameof(ValueStartup), nameof(ReaderStartup) }, started.Take(4));
        Assert.Equal("from ValueStartup", ReaderStartup.Fetched);
        // The Edit-only task follows the Display node, which follows UI.
        Assert.True(started.IndexOf(nameof(EditOnlyStartup)) > started.IndexOf(nameof(ReaderStartup)));
        Assert.Empty(_fatal);

        // Run has completed while the non-critical task still runs; waiting for it ends when it does.
        var slow = manager.WaitStartupTaskAsync(nameof(SlowStartup));
        Assert.Contains(nameof(SlowStartup), started);
        Assert.False(slow.IsCompleted);
        SlowStartup.Gate.SetResult();
        await slow.WaitAsync(TimeSpan.FromSeconds(10));
        await manager.WaitStartupTaskAsync("StartupCompleted");
    }

    [Fact]
    public async Task AFailingCriticalTaskCallsTheFatalHandlerAndStopsWhatDependsOnIt()
    {
        // Only Api tasks are selected, so FirstStartup and CloudStartup start. FailingStartup
        // throws before it is recorded, which is why it doesn't appear in the list. Because it
        // failed, AfterFailingStartup never starts.
        var manager = NewManager().SelectNodes(StartupCategory.Api);

        var started = Run(manager);

        Assert.Equal(new[] { nameof(FirstStartup), nameof(CloudStartup) }, started);
        Assert.Equal("broken", Assert.Single(_fatal)!.Message);
        await Assert.ThrowsAsync<InvalidOperationException>(() => manager.WaitStartupTaskAsync("AfterFailing"));
    }

    [Fact]
    public void ACycleIsAFatalStartError()
    {
        // FirstStartup must run before Foundation, while this node chain puts First after
        // Foundation. That is a cycle, and no task starts.
        var manager = NewManager().AddCriticalNodes("Foundation", "First", "CoreUI").SelectNodes(StartupCategory.Api);

        Assert.Empty(Run(manager));
        Assert.Contains("cycle", Assert.Single(_fatal)!.Message);
    }
}
