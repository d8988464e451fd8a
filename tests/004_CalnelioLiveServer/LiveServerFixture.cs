using System.Reflection;
using Calnelio.Live.Api;
using Sytazo.Composition;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Datum;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Tests.LiveServer;

/// <summary>
/// What the program sets up before the live server is first used: the download state of the
/// helper (installed), the install info pointing at the built helper stand-in, the account and
/// the room manager. <see cref="Calnelio.Live.Server.CalnelioLiveServer.Instance"/> is one per
/// process, so its tests run one at a time.
/// </summary>
public sealed class LiveServerFixture
{
    public const string CurrentUser = "teacher";

    public LiveServerFixture()
    {
        Container.Current.Set<ICalnelioLiveDownloadCloudViewModel>(() => new Installed());
        Container.Current.Set<ICalnelioLiveDownloadCloudProvider>(() => new Installed());
        Container.Current.Set<ILiveRoomManager>(() => new NoRoom());
        EN.ENStaticInfoHelper.SetAccount(new Account());

        var helperFolder = typeof(LiveServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(x => x.Key == "CalnelioLiveServerDirectory").Value!;
        var installInfo = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid().ToString("N"), "InstallInfo.ini");
        ConfigurationFactory.FromFile(installInfo).SetValue(OnlineResourceKey.CalnelioLiveServer + ".Directory", Path.GetFullPath(helperFolder));
        EN.ENStaticInfoHelper.SetCloudResource(new CloudResourceService(installInfo));
    }

    private sealed class Installed : ICalnelioLiveDownloadCloudViewModel, ICalnelioLiveDownloadCloudProvider
    {
        public double ProgressPercentage => 100;
        public DownloadState DownloadState => DownloadState.None;
        public bool IsSilentUpdate { get; set; }
        public event EventHandler<DownloadStateChangedEventArgs>? DownloadStateChanged { add { } remove { } }
        public Task<ResourceDownloadStatus> GetResourceDownloadStatus() => Task.FromResult(ResourceDownloadStatus.UpToDate);
        public Task DownloadAsync(ICalnelioLiveDownloadCloudViewModel viewModel) => Task.CompletedTask;
        public Task InstallAsync() => Task.CompletedTask;
    }

    private sealed class NoRoom : ILiveRoomManager
    {
        public ILiveRoom? Current => null;
        public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo) => throw new NotSupportedException();
        public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo) => throw new NotSupportedException();
    }

    private sealed class Account : IAccountCurrentInfo
    {
        public string CurrentUserResourceId => CurrentUser;
    }
}

[CollectionDefinition(nameof(LiveServerFixture))]
public sealed class LiveServerCollection : ICollectionFixture<LiveServerFixture>
{
}
