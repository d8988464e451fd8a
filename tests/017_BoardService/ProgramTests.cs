/*
 * Tests the board service's command-line options, the merging of each board's init config, and the
 * cleanup of old log folders, calling the executable's Program members through the BoardServiceExe
 * alias. The shared BoardService collection keeps these tests apart from the server tests, which
 * use the same static Program state.
 */
extern alias BoardServiceExe;

using System.Globalization;
using BoardServiceExe::BoardService;
using dotnetCampus.Cli;

namespace Tests.BoardService;

[Collection("BoardService")]
public class ProgramTests
{
    [Fact]
    public void StartOptionsTakeTheAddressAndTheParentPid()
    {
        // The short flags -a and -p fill Address and PID; the second parse shows that PID stays
        // null when no pid is given.
        var options = CommandLine.Parse(new[] { "-a", "127.0.0.1:7888", "-p", "42" }).As<StartOptions>();

        Assert.Equal("127.0.0.1:7888", options.Address);
        Assert.Equal(42, options.PID);
        Assert.Null(CommandLine.Parse(new[] { "--address", "127.0.0.1:7888" }).As<StartOptions>().PID);
    }

    [Fact]
    public void InitConfigOfABoardKeepsEarlierValuesThatALaterCallLeavesOut()
    {
        // Both calls use the same board key: values set by the second call replace earlier ones,
        // while PenThickness from the first call survives because the second leaves it unset.
        Program.SetBoardInitConfig("merge", new ConfigObj { PenColor = "red", PenThickness = 3 });
        Program.SetBoardInitConfig("merge", new ConfigObj { PenColor = "blue", BackgroundImage = "board.png", NoActivate = true });

        var config = Program.BoardInitConfig["merge"];
        Assert.Equal("blue", config.PenColor);
        Assert.Equal(3, config.PenThickness);
        Assert.Equal("board.png", config.BackgroundImage);
        Assert.True(config.NoActivate);
        Assert.Null(config.Background);
    }

    [Fact]
    public async Task CleanOldLogRemovesTheLogFoldersOfAWeekAgoAndKeepsNewerOnes()
    {
        var baseExisted = Directory.Exists(Program.LogFileDirBase);
        // Folder names are a yyyyMMdd_hhmmss stamp, a comma and a number; one is eight days old
        // and one five, on either side of the week named in the test.
        var old = Directory.CreateDirectory(Path.Combine(Program.LogFileDirBase,
            $"{DateTime.Now.AddDays(-8).ToString("yyyyMMdd_hhmmss", CultureInfo.CurrentCulture)},1"));
        var recent = Directory.CreateDirectory(Path.Combine(Program.LogFileDirBase,
            $"{DateTime.Now.AddDays(-5).ToString("yyyyMMdd_hhmmss", CultureInfo.CurrentCulture)},2"));
        try
        {
            Program.CleanOldLog();

            // Polls for up to about ten seconds (100 tries of 100 ms) instead of assuming the
            // folder is gone as soon as CleanOldLog returns.
            for (var i = 0; i < 100 && Directory.Exists(old.FullName); i++) await Task.Delay(100);
            Assert.False(Directory.Exists(old.FullName));
            Assert.True(Directory.Exists(recent.FullName));
        }
        finally
        {
            // Deletes the whole log base only if this test created it; otherwise it removes just
            // the recent folder and leaves existing logs in place.
            Directory.Delete(baseExisted ? recent.FullName : Program.LogFileDirBase, true);
        }
    }
}
