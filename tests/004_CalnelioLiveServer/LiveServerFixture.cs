using System.Reflection;
using Calnelio.Live.Api;
using Sytazo.Composition;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Tests.LiveServer;

/// <summary>
/// What the program sets up before the live server is first used: the download state of the
/// helper (installed), the install info pointing at the built helper stand-in, the account and
/// the room manager. <see cref="Calnelio.Live.Server.CalnelioLiveServer.Instance"/> is one per
/// process, so its tests run one at a time, in the collection of the tests that report through the
/// static <see cref="LiveReporter"/> (which the live server and playback server report to).
/// </summary>
public sealed class LiveServerFixture
{
    public const string CurrentUser = "teacher";

    public LiveServerFixture()
    {
        // One instance for both, as the program must register it: the server subscribes to the
        // view model that the provider downloads with.
        Container.Current.Set<ICalnelioLiveDownloadCloudViewModel>(() => Deployment);
        Container.Current.Set<ICalnelioLiveDownloadCloudProvider>(() => Deployment);
        Container.Current.Set<ILiveRoomManager>(() => new NoRoom());
        EN.ENStaticInfoHelper.SetAccount(new Account());

        var helperFolder = typeof(LiveServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(x => x.Key == "CalnelioLiveServerDirectory").Value!;
        var installInfo = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid().ToString("N"), "InstallInfo.ini");
        ConfigurationFactory.FromFile(installInfo).SetValue(OnlineResourceKey.CalnelioLiveServer + ".Directory", Path.GetFullPath(helperFolder));
        EN.ENStaticInfoHelper.SetCloudResource(new CloudResourceService(installInfo));
    }

    public FakeDeployment Deployment { get; } = new();

    public sealed class FakeDeployment : ICalnelioLiveDownloadCloudViewModel, ICalnelioLiveDownloadCloudProvider
    {
        public ResourceDownloadStatus Status { get; set; } = ResourceDownloadStatus.UpToDate;
        public List<bool> SilentDownloads { get; } = new();
        public double ProgressPercentage { get; set; } = 100;
        public DownloadState DownloadState { get; set; }
        public bool IsSilentUpdate { get; set; }
        public event EventHandler<DownloadStateChangedEventArgs>? DownloadStateChanged;
        public Task<ResourceDownloadStatus> GetResourceDownloadStatus() => Task.FromResult(Status);
        public Task InstallAsync() => Task.CompletedTask;

        public Task DownloadAsync(ICalnelioLiveDownloadCloudViewModel viewModel)
        {
            var self = (FakeDeployment) viewModel;
            self.SilentDownloads.Add(viewModel.IsSilentUpdate);
            self.DownloadState = DownloadState.Downloading;
            self.ProgressPercentage = 40;
            self.DownloadStateChanged?.Invoke(self, new DownloadStateChangedEventArgs(DownloadState.Downloading));
            return Task.CompletedTask;
        }
    }

    private sealed class NoRoom : ILiveRoomManager
    {
        public ILiveRoom? Current => null;
        public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo) => throw new NotSupportedException();
        public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo) => throw new NotSupportedException();
    }

    private sealed class Account : IAccountServiceWrapper
    {
        public string CurrentUserResourceId => CurrentUser;
        public string CurrentUserToken => string.Empty;
        public string CurrentUserNickname => string.Empty;
        public bool IsAuth => true;
        public event EventHandler<LoginEventArgs>? UserLogined { add { } remove { } }

        public event EventHandler? UserLogoutBefore { add { } remove { } }
    }
}

[CollectionDefinition(nameof(LiveReporter))]
public sealed class LiveServerCollection : ICollectionFixture<LiveServerFixture>
{
}
