/*
 * Tests how OptionBuilder turns command-line arguments into Options. The cases are the standard
 * cloud start, a Shell with start and sub modes, a bare file path that starts the Cloud, and modes
 * that fall back to Edit.
 */
using Sytazo.EasiNote;
using Sytazo.EasiNote.Startup.Core;

namespace Tests.Startup;

public class OptionBuilderTests
{
    [Fact]
    public void TheStandardCloudStartIsCloud()
    {
        var options = OptionBuilder.BuildStandardCloudOptions("session-1");

        Assert.True(options.IsCloud);
        Assert.Equal("session-1", options.StartupSession);
        Assert.Equal("Edit", options.GetStartMode());
    }

    [Fact]
    public void ShellArgumentsGiveAShellWithItsModes()
    {
        // StartupModes takes two values here: the first is the start mode and the second the sub
        // mode.
        var options = OptionBuilder.Build(new[] { "--Shell", "--StartupModes", "Display", "Desktop", "--CustomMode", "CoursewareOpen", "--Silence", "false" });

        Assert.True(options.IsShell);
        Assert.Equal("Display", options.GetStartMode());
        Assert.Equal("Desktop", options.GetSubMode());
        Assert.Equal(StartupCategory.Display, options.GetStartupCategory(defaultValue: StartupCategory.Edit));
        Assert.Equal("CoursewareOpen", options.CustomMode);
        Assert.False(options.IsSilence);
    }

    [Fact]
    public void AFileAloneStartsTheCloudToOpenIt()
    {
        var options = OptionBuilder.Build(new[] { "lesson.enbx", "--StartupModes", "CloudOnly" });

        Assert.True(options.IsCloud);
        Assert.Equal("lesson.enbx", options.FilePath);
        Assert.Equal(StartupCategory.Edit, options.GetStartupCategory(defaultValue: StartupCategory.Edit));
        // ToString gives back the arguments joined by spaces.
        Assert.Equal("lesson.enbx --StartupModes CloudOnly", options.ToString());
    }

    [Fact]
    public void AnUnknownModeStartsAsEdit()
    {
        // Teach is unknown, and ControlPanel is kept only together with --Shell. Without it, both
        // start as Edit.
        Assert.Equal("Edit", OptionBuilder.Build(new[] { "--StartupModes", "Teach" }).GetStartMode());
        Assert.Equal("Edit", OptionBuilder.Build(new[] { "--StartupModes", "ControlPanel" }).GetStartMode());
        Assert.Equal("ControlPanel", OptionBuilder.Build(new[] { "--Shell", "--StartupModes", "ControlPanel" }).GetStartMode());
    }
}
