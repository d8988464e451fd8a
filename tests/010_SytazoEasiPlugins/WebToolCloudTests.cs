/*
 * Runs the web tool manager end to end against a local extension store server and a real folder of
 * installed tools, then checks the manifests it leaves behind. A second test asks a shell IPC link
 * for the third-party token. Setup goes through the static Container.Current: the HTTP client
 * factory and the app configurator are registered there before the manager runs. Each installed
 * tool has a folder of version folders plus a current symbolic link, which Manifest follows to
 * read manifest.config.
 */
extern alias WebTools;
using System.IO;
using System.IO.Compression;
using System.Text;
using ExtensionStore;
using Sytazo.Composition;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business.CustomStartup.Ipc;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.IPCLinks;
using Sytazo.EasiNote.Web.HttpClientFactories;
using WebTools::Rennorex.Logging;
using WebTools::Rennorex.Logging.Markdown;
using WebTools::Sytazo.EasiPlugins.Models;
using WebTools::Sytazo.EasiPlugins.WebTools.Cloud;
using WebTools::Sytazo.EasiPlugins.WebTools.Models;

namespace Tests.WebTools;

public class WebToolCloudTests
{
    /// <summary>
    /// Lays out a store package as webtool/id/version/id.zip, holding a manifest.config whose Id
    /// and HeadToolBar key are the given id.
    /// </summary>
    private static void AddPackage(string store, string id, string version)
    {
        var folder = Directory.CreateDirectory(Path.Combine(store, "webtool", id, version)).FullName;
        using var zip = ZipFile.Open(Path.Combine(folder, id + ".zip"), ZipArchiveMode.Create);
        using var writer = new StreamWriter(zip.CreateEntry("manifest.config").Open());
        writer.Write($"Id = {id}\nVersion = {version}\n[HeadToolBar]\nKey = {id}\nUrl = index.html\n");
    }

    private static WebTool Manifest(DirectoryInfo work, string id) =>
        ConfigurationFactory.FromFile(Path.Combine(work.FullName, id, "current", "manifest.config")).CreateAppConfigurator().Of<WebTool>();

    [Fact]
    public async Task InstalledToolsAreUpdatedAndPreinstalledOnesInstalledButTheBlacklisted()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Container.Current.Set<IHttpClientFactory>(() => new HttpClientFactory());
        var folder = Path.Combine(Path.GetTempPath(), "webtool-" + Guid.NewGuid().ToString("N"));
        var work = Directory.CreateDirectory(Path.Combine(folder, "WebTools"));
        // Foo is already installed at 1.0.0, with current linked to that version folder.
        var installed = Directory.CreateDirectory(Path.Combine(work.FullName, "Foo", "1.0.0")).FullName;
        File.WriteAllText(Path.Combine(installed, "manifest.config"), "Id = Foo\nVersion = 1.0.0\n");
        Directory.CreateSymbolicLink(Path.Combine(work.FullName, "Foo", "current"), installed);
        var store = Path.Combine(folder, "store");
        AddPackage(store, "Foo", "2.0.0");
        AddPackage(store, "Bar", "1.1.0");
        AddPackage(store, "Baz", "1.0.0");

        // The store listens on a random port between 20000 and 21999.
        var port = 20000 + Random.Shared.Next(2000);
        using var server = new ExtensionStoreServer(store, $"http://127.0.0.1:{port}/");
        server.Start();
        // Foo is the only configured extension, and baz is blacklisted in lower case, yet the
        // blacklist is expected to keep Baz out.
        File.WriteAllText(Path.Combine(folder, "configs.txt"),
            $"Extension.Host = http://127.0.0.1:{port}\nExtension.WebExtensions = Foo\nExtension.AutoInstallBlacklist = baz\n");
        var configurator = ConfigurationFactory.FromFile(Path.Combine(folder, "configs.txt")).CreateAppConfigurator();
        Container.Current.Set<IAppConfigurator>(() => configurator);
        var configs = configurator.Of<ExtensionConfiguration>();
        var logger = new MarkdownLogger(new FileInfo(Path.Combine(folder, "Info.md")), new FileInfo(Path.Combine(folder, "Error.md")));

        await new WebToolManager(logger, work, configs).RunAsync();

        // Foo is updated to the store's 2.0.0, and Bar, though not configured, is installed. Baz
        // is not installed, even though the configured list ends up holding all three names.
        Assert.Equal(new Version(2, 0, 0), Manifest(work, "Foo").Version);
        Assert.Equal(new Version(1, 1, 0), Manifest(work, "Bar").Version);
        Assert.False(Directory.Exists(Path.Combine(work.FullName, "Baz")));
        Assert.Equal(["Bar", "Baz", "Foo"], configs.WebExtensions.Order());
    }

    [Fact]
    public void AShellAsksTheCloudForTheThirdToken()
    {
        // The token is set on the static command options. Reading ServerProxy.Instance creates the
        // answering side before the shell link sends its request.
        EN.CommandOptions.ThirdToken = "third-token";
        _ = ServerProxy.Instance;

        // RequestValue returns whether an answer came back, together with the deserialized value.
        var (done, result) = IPCLinkProviderFactory.ShellLinkProvider.ClientRequestHandler
            .RequestValue<CustomStartupIpcDto>(CustomStartupIpcDto.AskCustomStartupInfoKey);

        Assert.True(done);
        Assert.Equal("third-token", result!.ThirdToken);
        // A key with no registered answer reports not done.
        Assert.False(IPCLinkProviderFactory.ShellLinkProvider.ClientRequestHandler.RequestValue<string>("NoSuchRequest").Item1);
    }
}
