/*
 * Sends HTTP requests to the board service's command server, which CommandServerFixture starts
 * once for the class on a free loopback port, with its Markdown log redirected to a temporary
 * folder. The fixture sets Program._logger, then calls StartListener and HandleRequest, and gives
 * the tests an HttpClient based at that address. Dispose closes the listener and removes the log
 * folder. The tests cover the health check, device detection from the SYTAZO_MCU variable, posting
 * an init config, and the not-found answers for unknown routes.
 */
extern alias BoardServiceExe;

using System.Net;
using System.Net.Sockets;
using BoardServiceExe::BoardService;
using BoardServiceExe::Rennorex.Logging.Markdown;

namespace Tests.BoardService;

/// <summary>
/// Starts the command server on 127.0.0.1 (with its log in a temporary folder) once for these tests.
/// </summary>
public sealed class CommandServerFixture : IDisposable
{
    private readonly string _logFolder = Directory.CreateTempSubdirectory().FullName;

    public CommandServerFixture()
    {
        var port = FreePort();
        // The logger is set before the listener starts, so request handling writes into the
        // temporary folder.
        Program._logger = new MarkdownLogger(new FileInfo(Path.Combine(_logFolder, "Info.md")),
            new FileInfo(Path.Combine(_logFolder, "Error.md")), "\n");
        Program.StartListener($"127.0.0.1:{port}");
        // The constructor goes on after this call, so HandleRequest returns while the server keeps
        // answering requests.
        Program.HandleRequest();
        Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
    }

    public HttpClient Client { get; }

    public void Dispose()
    {
        Client.Dispose();
        Program._listener!.Close();
        Directory.Delete(_logFolder, true);
    }

    private static int FreePort()
    {
        // Port 0 makes the system choose an unused port; the listener is stopped right away so the
        // server can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// Shares a collection with ProgramTests, so the two never touch the static Program at the same
/// time.
/// </summary>
[Collection("BoardService")]
public class ServerTests(CommandServerFixture fixture) : IClassFixture<CommandServerFixture>
{
    [Fact]
    public async Task CheckHealthAnswersNoContent()
    {
        var response = await fixture.Client.GetAsync("/api/checkhealth");

        Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
    }

    [Fact]
    public async Task CheckDeviceNamesTheInfraredBlackboardOnlyForItsMcu()
    {
        // This request runs before SYTAZO_MCU is set, so it must report no device; the mixed-case
        // /api/CheckDevice below shows that route matching ignores case.
        var none = await fixture.Client.GetStringAsync("/api/checkdevice");
        Environment.SetEnvironmentVariable("SYTAZO_MCU", "8183:3920");
        try
        {
            var blackboard = await fixture.Client.GetStringAsync("/api/CheckDevice");

            Assert.Equal("{\"Data\":null}", none);
            Assert.Equal("{\"Data\":\"FourSidesInfraredBlackboard\"}", blackboard);
        }
        finally
        {
            // Clearing the variable in finally keeps later tests from seeing the device.
            Environment.SetEnvironmentVariable("SYTAZO_MCU", null);
        }
    }

    [Fact]
    public async Task SetInitConfigStoresAPostedConfigAndEchoesItWithoutNulls()
    {
        // The body sets Background to null explicitly; the echo leaves it out and lists
        // PenThickness before PenColor, so the expected string depends on both rules.
        var response = await fixture.Client.PostAsync("/api/setinitconfig/7",
            new StringContent("{\"PenColor\":\"#FFFFFF\",\"PenThickness\":2.5,\"Background\":null}"));
        // A GET to the same route is answered with 404 and stores nothing for board 8.
        var get = await fixture.Client.GetAsync("/api/setinitconfig/8");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("{\"PenThickness\":2.5,\"PenColor\":\"#FFFFFF\"}", await response.Content.ReadAsStringAsync());
        Assert.Equal("#FFFFFF", Program.BoardInitConfig["7"].PenColor);
        Assert.Equal(HttpStatusCode.NotFound, get.StatusCode);
        Assert.False(Program.BoardInitConfig.ContainsKey("8"));
    }

    [Theory]
    [InlineData("/api/clear/9")]
    [InlineData("/api/undo")]
    [InlineData("/api/nosuchfunc/1")]
    [InlineData("/board/checkhealth")]
    public async Task AnUnknownBoardOrFunctionIsNotFound(string path)
    {
        // The cases cover a function on board 9, a function with no board segment, an unknown
        // function name, and a path outside /api.
        var response = await fixture.Client.PostAsync(path, new StringContent("{}"));

        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
    }
}
