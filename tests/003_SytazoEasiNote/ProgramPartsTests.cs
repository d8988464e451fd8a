/*
 * Tests start pieces that need no WPF. These are the lazy startup mode handler chain, the
 * file-open context, the device cache reader, StartupOptions parsing, temp file cleanup, and the
 * one-time report of the last Cloud start crash. Several tests change process-wide state: the
 * TMPDIR and XDG_CONFIG_HOME variables and EN.CollectionEs. Each of them puts the old value back
 * in a finally block.
 */
using System.Diagnostics;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.StartupMode;
using Sytazo.EasiNote.Utils;

namespace Tests.Startup;

/// <summary>
/// 003's own start logic that runs without WPF.
/// </summary>
[Collection(nameof(ProgramPartsTests))]
public class ProgramPartsTests
{
    private static string NewFolder()
    {
        var path = Path.Combine(Path.GetTempPath(), "en-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// Logs once when it is built and once each time it runs, then returns its fixed result. The
    /// log therefore shows both where the chain stops and when each handler was created.
    /// </summary>
    private sealed class RecordingHandler : IStartupModeHandler
    {
        private readonly bool _result;
        private readonly List<string> _log;

        public RecordingHandler(string name, bool result, List<string> log)
        {
            _result = result;
            _log = log;
            log.Add("new " + name);
        }

        public Task<bool> Handler(StartupModeContext context)
        {
            _log.Add("run");
            return Task.FromResult(_result);
        }
    }

    [Fact]
    public async Task TheStartupModeChainStopsAtTheFirstHandlerThatReturnsFalse()
    {
        var log = new List<string>();
        // This is a lazy iterator, so a handler is only constructed when the chain asks for the
        // next one.
        IEnumerable<IStartupModeHandler> Handlers()
        {
            yield return new RecordingHandler("a", true, log);
            yield return new RecordingHandler("b", false, log);
            yield return new RecordingHandler("c", true, log);
        }

        await new StartupModeHandlerChain(Handlers()).Handle(new StartupModeContext(new Options()));

        // The handler after the one that stops the chain is not even created.
        Assert.Equal(new[] { "new a", "run", "new b", "run" }, log);
    }

    [Fact]
    public void TheFileOpenContextKeepsOnlyCoursewareFilesThatStillExist()
    {
        var file = Path.Combine(NewFolder(), "lesson.enbx");
        File.WriteAllText(file, "");
        var context = new FileOpenOptionsContext();

        // A .txt path is not courseware, so no open arguments are made.
        context.AnalyzeOptions(OptionBuilder.Build(new[] { Path.ChangeExtension(file, ".txt") }));
        Assert.Null(context.OpenLocalFileArguments);

        // TakeSlideOfEnbx with its params turns the open into a slide take, with "out" as the
        // output path.
        context.AnalyzeOptions(OptionBuilder.Build(new[] { file, "--ExtensionCommand", "TakeSlideOfEnbx", "--ExtensionCommandParams", "out" }));
        Assert.True(context.NeedOpenFile);
        Assert.True(context.OpenLocalFileArguments!.IsTakeSlide);
        Assert.Equal("out", context.OpenLocalFileArguments.SlideTakeOutPath);

        File.Delete(file);
        // NeedOpenFile looks at the disk when it is read, so deleting the file makes it false
        // without another AnalyzeOptions.
        Assert.False(context.NeedOpenFile);
    }

    /// <summary>
    /// The real value is always true. A cached "TRUE" gives true and a cached "1" gives false,
    /// while no cached value falls back to the getter.
    /// </summary>
    [Theory]
    [InlineData("TRUE", true)]
    [InlineData("1", false)]
    [InlineData(null, true)]
    public async Task TheDeviceCacheWinsOverTheRealValue(string? cached, bool expected)
    {
        var repo = ConfigurationFactory.FromFile(Path.Combine(NewFolder(), "Configs.fkv"));
        repo.SetValue("DeviceCache.IsIwb", cached!);

        Assert.Equal(expected, await DeviceCacheReader.From(new StartupContext(repo)).GetAsync("IsIwb", () => true));
    }

    [Fact]
    public void StartupOptionsReadOptionsAndABareFile()
    {
        // -f takes the next argument as the file, and a bare argument is the file as well. An
        // unknown option with a value leaves IsIwb false.
        var options = StartupOptions.Parse(new[] { "--iwb", "-f", "a.enb" });
        Assert.True(options.IsIwb);
        Assert.Equal("a.enb", options.FileToOpen);

        Assert.Equal("lesson.enbx", StartupOptions.Parse(new[] { "lesson.enbx" }).FileToOpen);
        Assert.False(StartupOptions.Parse(new[] { "--bogus", "x" }).IsIwb);
    }

    [Fact]
    public void ClearTempPathDeletesTheOldestTempFilesOnly()
    {
        var folder = NewFolder();
        var oldTemp = Path.Combine(folder, "tmpAB12.tmp");
        var newTemp = Path.Combine(folder, "tmpXY.tmp");
        var other = Path.Combine(folder, "keep.tmp");
        // Ages in days: tmpAB12.tmp is 3, tmpXY.tmp is 1, and keep.tmp is 5 with no tmp prefix.
        // Only tmpAB12.tmp is expected to go.
        foreach (var (path, age) in new[] { (oldTemp, 3), (newTemp, 1), (other, 5) })
        {
            File.WriteAllText(path, "");
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-age));
        }

        var tmp = Environment.GetEnvironmentVariable("TMPDIR");
        // On Unix, Path.GetTempPath follows TMPDIR, so this makes the folder the temp path during
        // the call.
        Environment.SetEnvironmentVariable("TMPDIR", folder);
        try
        {
            PathUtility.ClearTempPath(1);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TMPDIR", tmp);
        }

        Assert.False(File.Exists(oldTemp));
        Assert.True(File.Exists(newTemp));
        Assert.True(File.Exists(other));
    }

    /// <summary>
    /// A test double for both the data collection and its business reporter. Business returns this
    /// object and exception reports are stored in Reported. The other reporters throw
    /// NotSupportedException, and the remaining reports are dropped.
    /// </summary>
    private sealed class Collection : IEsDataCollection, IBusinessErrorReporter
    {
        public List<Exception> Reported { get; } = new();

        public IBusinessErrorReporter Business => this;

        public IUnhandledReporter UnhandledReporter => throw new NotSupportedException();

        public IDiagnosisReporter Diagnosis => throw new NotSupportedException();

        public Sytazo.EasiNote.EsReporter.IPerformanceReporter Performance => throw new NotSupportedException();

        public Sytazo.EasiNote.EsReporter.IUIFreezingReporter UIFreezing => throw new NotSupportedException();

        public void Report(string source, string businessName, string code, ErrorLevel level, string message, Exception exception, IDictionary<string, string>? data) => Reported.Add(exception);

        public void Report(string source, string businessName, string code, ErrorLevel level, string message, StackTrace stackTrace, IDictionary<string, string>? data)
        {
        }

        public void Report(string source, string businessName, Exception exception, string message, ErrorLevel level) => Reported.Add(exception);

        public void Report(string category, string categoryEvent, string defaultPid, ErrorLevel level, string value = "", IDictionary<string, string>? extraInfo = null)
        {
        }

        public void Report(Sytazo.DotNet.DataCollection.Model.LogData data)
        {
        }
    }

    [Fact]
    public void TheLastCloudStartCrashIsReportedOnceFromTheFileItWasWrittenTo()
    {
        var appData = NewFolder();
        var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        // On Unix the application data folder follows XDG_CONFIG_HOME, so the crash file is looked
        // for under appData.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        var collection = new Collection();
        EN.CollectionEs = collection;
        try
        {
            var crashFile = Path.Combine(appData, "Velsatec", "EasiNote5", "Log", "CloudStartupCrashLog.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(crashFile)!);
            File.WriteAllText(crashFile, "System.IO.FileNotFoundException: Missing.dll");

            // Called twice. The file is gone after the first call, so exactly one exception is
            // reported, carrying the file's text as its message.
            StartErrorHelper.SendLastStartError();
            StartErrorHelper.SendLastStartError();

            Assert.Equal("System.IO.FileNotFoundException: Missing.dll", Assert.Single(collection.Reported).Message);
            Assert.False(File.Exists(crashFile));
        }
        finally
        {
            // Both are process-wide, so they are reset even if an assertion failed.
            EN.CollectionEs = null;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }
    }
}
