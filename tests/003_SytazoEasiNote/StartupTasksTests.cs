/*
 * Runs single startup tasks and checks what they leave behind. The cases are the tracer's log
 * levels, UI freeze statistics, moving the old INI configuration, plug-in discovery and the web
 * proxy setting. Tests that change static state, Log.Folder or XDG_CONFIG_HOME, restore it in
 * finally blocks.
 */
using Sytazo.Configurations.Core;
using Sytazo.Diagnostics.Trace;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Shell.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Tasks;
using Sytazo.IO;

namespace Tests.Startup;

/// <summary>
/// Startup tasks that run without WPF, run as the startup manager runs them (RunTaskAsync with a context on a configuration file).
/// </summary>
[Collection(nameof(StartupManagerTests))]
public class StartupTasksTests
{
    private static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void TheTracerLogsATraceAtTheMostSevereLevelOfItsTags()
    {
        var folder = Log.Folder;
        Log.Folder = NewFolder();
        try
        {
            // Wait blocks until the task ends. The configuration file is kept in the new log
            // folder.
            new TracerStartup().RunTaskAsync(new StartupContext(ConfigurationFactory.FromFile(Path.Combine(Log.Folder, "c.fkv")))).Wait();
            var tracer = TraceListener.Instance!;

            // With the Warning and Error tags the line is ERROR. A Debug tag or no tag gives INFO,
            // and the tracer's level ends up as Info.
            tracer.Trace("both", "v", "[Warning]", "[Error]");
            tracer.Trace("debug", "v", "[Debug]");
            tracer.Trace("none", "v", null!);

            var lines = File.ReadAllLines(Log.LogFile);
            Assert.Contains(lines, l => l.Contains("[ERROR] both:v"));
            Assert.Contains(lines, l => l.Contains("[INFO] debug:v"));
            Assert.Contains(lines, l => l.Contains("[INFO] none:v"));
            Assert.Equal(TraceLevel.Info, Tracer.TraceLevel);
        }
        finally
        {
            Log.Folder = folder;
        }
    }

    [Fact]
    public void AFrozenUiSessionCountsOnlyWhenActiveForAMinute()
    {
        var begin = new DateTime(2026, 1, 1, 8, 0, 0);
        // The session is 59 seconds long, just under the one-minute minimum.
        var statistics = new UIFrozenStatistics { SessionBeginTime = begin, SessionEndTime = begin.AddSeconds(59), IsUiActive = true };
        Assert.False(statistics.IsValid);

        statistics.SessionEndTime = begin.AddMinutes(2);
        statistics.FrozenTimespan = TimeSpan.FromSeconds(12);
        Assert.True(statistics.IsValid);
        // 12 seconds frozen out of a 120 second session gives 0.1.
        Assert.Equal(0.1, statistics.FrozenTimeRate, 3);

        statistics.IsUiActive = false;
        Assert.False(statistics.IsValid);
        // With no session set, the rate is -1.
        Assert.Equal(-1, new UIFrozenStatistics().FrozenTimeRate);
    }

    [Fact]
    public void TheOldConfigurationMovesToTheNewKeysOfTheAppAndOfEachUser()
    {
        var appData = NewFolder();
        var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        try
        {
            var dataFolder = Path.Combine(appData, "Velsatec", "EasiNote5C", "Data");
            Directory.CreateDirectory(Path.Combine(dataFolder, "u1"));
            File.WriteAllText(Path.Combine(dataFolder, "u1", "User.ini"), "");
            // MagicMove=0 and u1IsFirstActivityNoviceVote=0 are both expected to arrive as 1. A
            // key that starts with a user folder name (u1, which has User.ini) goes to that user's
            // file. u2 has no folder and gets no file, and Unknown is dropped.
            File.WriteAllLines(Path.Combine(dataFolder, "AppConfig.ini"), new[] { "MagicMove=0", "u1IsFirstActivityNoviceVote=0", "u2IsLocalOldUser=True", "Unknown=1" });
            var repo = ConfigurationFactory.FromFile(Path.Combine(dataFolder, "Configs.fkv"));

            new ConfigurationUpgradeStartup().RunTaskAsync(new StartupContext(repo)).Wait();

            Assert.Equal("1", repo.GetValue("Conditional.MagicMove"));
            Assert.Null(repo.GetValue("Unknown"));
            // The upgrade is marked as done under Configs.IsUpgradedV2.
            Assert.Equal("True", repo.GetValue("Configs.IsUpgradedV2"));
            var user = ConfigurationFactory.FromFile(Path.Combine(dataFolder, "u1", "Configs.fkv"));
            Assert.Equal("1", user.GetValue("Conditional.ActivityNovice.Vote"));
            Assert.False(File.Exists(Path.Combine(dataFolder, "u2", "Configs.fkv")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }
    }

    [Fact]
    public void PlugInsAreTheConfiguredFilesThatHoldAnAssemblyProvider()
    {
        var plugin = typeof(Sytazo.EasiNote.Extensions.AssemblyProvider).Assembly.Location;
        var other = typeof(EasiPluginLoader).Assembly.Location;
        var repo = ConfigurationFactory.FromFile(Path.Combine(NewFolder(), "c.fkv"));
        // Entries are split on ';' and trimmed, and missing.dll, which doesn't exist, is left out.
        repo.SetValue("Extension.PluginAssemblies", $"{plugin}; {other} ;missing.dll");

        var files = EasiPluginLoader.Prepare(repo.CreateAppConfigurator());

        Assert.Equal(new[] { plugin, other }, files);
        // Collect keeps only the assemblies that contain an AssemblyProvider, so the loader's own
        // assembly is dropped.
        Assert.Equal(new[] { typeof(Sytazo.EasiNote.Extensions.AssemblyProvider).Assembly }, EasiPluginLoader.Collect(files));
    }

    [Fact]
    public void AProxySettingWithoutAUrlLeavesTheDefaultProxy()
    {
        var repo = ConfigurationFactory.FromFile(Path.Combine(NewFolder(), "c.fkv"));
        // With the dynamic proxy off and no proxy URL set, DefaultProxy must remain the same
        // instance.
        repo.SetValue("WebProxy.EnableDynamicHttpWindowsProxy", "False");
        var proxy = HttpClient.DefaultProxy;

        new WebServiceStartup().RunTaskAsync(new StartupContext(repo)).Wait();

        Assert.Same(proxy, HttpClient.DefaultProxy);
    }
}
