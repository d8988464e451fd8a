/*
 * Drives the extension service against local HTTP servers and temp folders. It covers an
 * over-the-air update from an ExtensionStoreServer, rewriting of configured entry paths, moving
 * flat package folders into the current layout, and configuration and manifest round-trips. It
 * also checks small version, hash and query-string helpers and EnWeb's handling of reply error
 * codes. Each test builds its own temp folder and, where it talks to a server, picks a random
 * local port.
 */
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using ExtensionStore;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;
using Sytazo.Composition;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote.Web.HttpClientFactories;
using Sytazo.EasiPlugins.ExtensionService.Management;
using Sytazo.EasiPlugins.ExtensionService.Models;
using Sytazo.EasiPlugins.ExtensionService.Utils;
using Sytazo.EasiPlugins.IO;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Web;

namespace Tests.ExtensionService;

public class ExtensionServiceTests
{
    /// <summary>
    /// Each call makes a new folder, so tests never see one another's files; nothing deletes it
    /// afterwards.
    /// </summary>
    private static string NewFolder()
    {
        var path = Path.Combine(Path.GetTempPath(), "ext-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    private static ILogger NewLogger(string folder) =>
        new MarkdownLogger(new FileInfo(Path.Combine(folder, "Info.md")), new FileInfo(Path.Combine(folder, "Error.md"))) { Level = LogLevel.Detail };

    /// <summary>
    /// Writes the text to configs.txt and reads it back as the extension section; a second call for
    /// the same folder replaces the file.
    /// </summary>
    private static ExtensionConfiguration Configs(string folder, string text)
    {
        var file = Path.Combine(folder, "configs.txt");
        File.WriteAllText(file, text);
        return ConfigurationFactory.FromFile(file).CreateAppConfigurator().Of<ExtensionConfiguration>();
    }

    [Fact]
    public async Task OtaInstallsANewerPackageAsCurrentAndRewritesTheEntry()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Container.Current.Set<IHttpClientFactory>(() => new HttpClientFactory());
        var folder = NewFolder();
        var work = Directory.CreateDirectory(Path.Combine(folder, "Extensions"));
        // Sets up an installed 1.0.0: its files live in a version folder, and Foo/current is a
        // symbolic link to that folder.
        var installed = Directory.CreateDirectory(Path.Combine(work.FullName, "Foo", "1.0.0"));
        File.WriteAllText(Path.Combine(installed.FullName, "manifest.coin"), "Id = Foo\nVersion = 1.0.0\nNetEntryPoint = Foo.dll\n");
        File.WriteAllText(Path.Combine(installed.FullName, "Foo.dll"), "old");
        Directory.CreateSymbolicLink(Path.Combine(work.FullName, "Foo", "current"), installed.FullName);

        // The store root gets a 2.0.0 Foo package zip under extension/Foo/2.0.0, holding the newer
        // manifest and a Foo.dll whose text differs from the installed one.
        var store = Directory.CreateDirectory(Path.Combine(folder, "store", "extension", "Foo", "2.0.0"));
        using (var zip = ZipFile.Open(Path.Combine(store.FullName, "Foo.zip"), ZipArchiveMode.Create))
        {
            using (var writer = new StreamWriter(zip.CreateEntry("manifest.coin").Open())) writer.Write("Id = Foo\nVersion = 2.0.0\nNetEntryPoint = Foo.dll\n");
            using (var writer = new StreamWriter(zip.CreateEntry("Foo.dll").Open())) writer.Write("new");
        }

        // Random.Next(2000) yields 0 to 1999, so the port falls between 18000 and 19999.
        var port = 18000 + Random.Shared.Next(2000);
        using var server = new ExtensionStoreServer(Path.Combine(folder, "store"), $"http://127.0.0.1:{port}/");
        server.Start();
        // The configured entry points into the 1.0.0 folder; after the update it is expected to
        // name the file under current instead.
        var configs = Configs(folder, $"Extension.Host = http://127.0.0.1:{port}\nExtension.NetExtensions = {Path.Combine(installed.FullName, "Foo.dll")}\n");

        await new ExtensionManager(NewLogger(folder), work, configs).RunAsync();

        // Reading through current checks that the link now leads to the 2.0.0 files, and the
        // absent $TEMP folder shows that the install left nothing behind.
        var current = Path.Combine(work.FullName, "Foo", "current");
        Assert.Equal("new", File.ReadAllText(Path.Combine(current, "Foo.dll")));
        Assert.Equal(new Version(2, 0, 0), ConfigurationFactory.FromFile(Path.Combine(current, "manifest.coin")).CreateAppConfigurator().Of<Extension>().RawVersion);
        Assert.Equal([Path.Combine(current, "Foo.dll")], configs.Extension);
        Assert.False(Directory.Exists(Path.Combine(work.FullName, "Foo", "$TEMP")));

        var web = new EasiNoteWeb($"http://127.0.0.1:{port}", NewLogger(folder));
        // Checks the web client on its own: fetching the package record, then downloading with the
        // right MD5, with a wrong one, for an unknown id and from a missing URL.
        var package = await web.GetAsync<ExtensionPackageModel>("/open/api/v1/plugins/extension/Foo", new ClientRequestModel("5.0.0"));
        var download = Path.Combine(folder, "download.zip");
        Assert.True(await web.DownloadAsync(package.PackageFileKey!, download, package.PackageFileSize, package.PackageFileMd5!));
        Assert.False(await web.DownloadAsync(package.PackageFileKey!, download, package.PackageFileSize, "00000000000000000000000000000000"));
        Assert.Null(await web.GetAsync<ExtensionPackageModel>("/open/api/v1/plugins/extension/Missing"));
        Assert.False(await web.DownloadAsync($"http://127.0.0.1:{port}/missing.zip", download, 1, ""));
    }

    [Fact]
    public async Task EntryRewriteSkipsAnEntryOutsideTheExtensionsFolderAndFixesTheNextOne()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Container.Current.Set<IHttpClientFactory>(() => new HttpClientFactory());
        var folder = NewFolder();
        var work = Directory.CreateDirectory(Path.Combine(folder, "Extensions"));
        // Bar has only a current folder, whose manifest names Bar.dll as the entry point, next to
        // a second DLL.
        var current = Directory.CreateDirectory(Path.Combine(work.FullName, "Bar", "current"));
        File.WriteAllText(Path.Combine(current.FullName, "manifest.coin"), "Id = Bar\nVersion = 1.0.0\nNetEntryPoint = Bar.dll\n");
        File.WriteAllText(Path.Combine(current.FullName, "Bar.dll"), "bar");
        File.WriteAllText(Path.Combine(current.FullName, "Custom.dll"), "custom");
        var outside = Path.Combine(folder, "Outside.exe");
        File.WriteAllText(outside, "outside");

        var port = 18000 + Random.Shared.Next(2000);
        using var server = new ExtensionStoreServer(Directory.CreateDirectory(Path.Combine(folder, "store")).FullName, $"http://127.0.0.1:{port}/");
        server.Start();
        // The doubled backslashes put a literal \r\n escape into the config text, which separates
        // the two list items.
        var configs = Configs(folder, $"Extension.Host = http://127.0.0.1:{port}\nExtension.NetExtensions = {outside}\\r\\n{Path.Combine(current.FullName, "Custom.dll")}\n");

        await new ExtensionManager(NewLogger(folder), work, configs).RunAsync();

        // The entry outside the Extensions folder stays as it was, while the one under Bar/current
        // is replaced by the manifest's entry point, Bar.dll.
        Assert.Equal([outside, Path.Combine(current.FullName, "Bar.dll")], configs.Extension);
    }

    [Fact]
    public async Task FormatterMovesAnOldFlatPackageIntoItsVersionFolder()
    {
        var folder = NewFolder();
        var work = Directory.CreateDirectory(Path.Combine(folder, "Extensions"));
        var foo = Directory.CreateDirectory(Path.Combine(work.FullName, "Foo"));
        File.Copy(typeof(ExtensionServiceTests).Assembly.Location, Path.Combine(foo.FullName, "Foo.exe"));
        File.WriteAllText(Path.Combine(foo.FullName, "data.txt"), "data");
        Directory.CreateDirectory(Path.Combine(work.FullName, "Bar"));

        // Bar is empty, so only Foo is reported as formatted.
        var formatted = await new ExtensionDirectoryFormatter(NewLogger(folder), work).FormatAllDirectoriesAsync();

        Assert.Equal(["Foo"], formatted);
        Assert.Equal("data", File.ReadAllText(Path.Combine(foo.FullName, "current", "data.txt")));
        Assert.True(File.Exists(Path.Combine(foo.FullName, "current", "Foo.exe")));
    }

    [Fact]
    public void ConfigurationListsAndManifestVersionsReadWhatWasWritten()
    {
        var folder = NewFolder();
        // Escaped \r\n and \n both split the list, and the empty items from the trailing
        // separators are dropped.
        var configs = Configs(folder, "Extension.NetExtensions = a\\r\\nb\\n\\n\n");
        Assert.Equal(["a", "b"], configs.Extension);
        Assert.Empty(configs.WebExtensions);
        configs.WebExtensions = ["x", "y"];
        // Setting WebExtensions writes the file, so a fresh configuration read from its text sees
        // the same list.
        Assert.Equal(["x", "y"], Configs(folder, File.ReadAllText(Path.Combine(folder, "configs.txt"))).WebExtensions);
        // No host was configured, so this is the default value.
        Assert.Equal("https://exstore.example", configs.Host);

        // No manifest.coin exists in this folder, so Id has no value and the version is null.
        var extension = ConfigurationFactory.FromFile(Path.Combine(folder, "manifest.coin")).CreateAppConfigurator().Of<Extension>();
        Assert.False(extension.Id.HasValue);
        Assert.Null(extension.RawVersion);
        extension.RawVersion = new Version(2, 3, 4, 5);
        // The revision part is dropped, leaving three parts.
        Assert.Equal(new Version(2, 3, 4), extension.RawVersion);
    }

    [Fact]
    public void PathsVersionsAndQueryStringsFollowTheStoreRules()
    {
        Assert.Equal("?version=5.2.0", QueryStringSerializer.Serialize(new ClientRequestModel("5.2.0")));
        Assert.Equal("?version=5.2.0", QueryStringSerializer.Serialize(new ListClientRequestModel("5.2.0")));
        Assert.Equal(new Version(0, 0, 0, 0), new ExtensionPackageModel { Version = "abc" }.GetVersion());
        Assert.Equal("1.2.3", new ExtensionPackageModel { Version = "1.2.3.4" }.GetVersionString());
        Assert.Equal("1.2.0", new ExtensionPackageModel { Version = "1.2" }.GetVersionString());
        Assert.Equal("1.0-2", new ExtensionPackageModel { Version = "1.0/2" }.GetSafeVersionalFileSystemName());
        var root = Path.Combine(Path.GetTempPath(), "Foo");
        Assert.Equal(Path.Combine("1.0.2", "Foo.exe"), root.MakeRelativePath(Path.Combine(root, "1.0.2", "Foo.exe")));

        var folder = NewFolder();
        var file = Path.Combine(folder, "abc.txt");
        File.WriteAllText(file, "abc");
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileAbstract.Md5(file), ignoreCase: true);
        var missing = Path.Combine(folder, "missing.zip");
        // For a file that doesn't exist, the same path comes back, with nothing to delete or
        // rename.
        Assert.Equal(missing, FileRenamer.DeleteFileOrGetRenamedFilePath(missing, NewLogger(folder)));
    }

    public class Named
    {
        public string? Name { get; set; }
    }

    [Fact]
    public async Task EnWebReturnsTheDataOfASuccessfulReplyOnly()
    {
        var port = 18000 + Random.Shared.Next(2000);
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var replies = Task.Run(async () =>
        {
            // The first reply carries error_code 0 and the second 7, matching the order of the two
            // GetAsync calls below.
            foreach (var code in new[] { 0, 7 })
            {
                var context = await listener.GetContextAsync();
                var body = Encoding.UTF8.GetBytes($"{{\"data\":{{\"Name\":\"x\"}},\"error_code\":{code},\"message\":\"m\"}}");
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            }
        });
        var web = new EnWeb($"http://127.0.0.1:{port}", NewLogger(NewFolder()));

        Assert.Equal("x", (await web.GetAsync<Named>("/config"))?.Name);
        // The data is the same, but the nonzero error code makes GetAsync return null.
        Assert.Null(await web.GetAsync<Named>("/config"));
        // Awaiting the server task surfaces any failure in writing the replies.
        await replies;
    }
}
