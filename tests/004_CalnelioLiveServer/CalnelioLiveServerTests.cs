/*
 * Exercises the process-wide CalnelioLiveServer instance with the fixture's setup. It covers
 * starting and stopping the helper process, a retried deployment, quality rewriting driven by the
 * current user's upstream, and the download provider's install check. Tests subscribe to
 * BrowserJsMethodCallback to see what the page would receive. They unsubscribe and kill the helper
 * in finally blocks, because the server outlives each test. WaitUntil polls, because notifications
 * arrive asynchronously.
 */
using System.Collections.Concurrent;
using Calnelio.Live.Api;
using Calnelio.Live.Server;
using Newtonsoft.Json;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Business.CrossProcessResourceDownload;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using Sytazo.EasiNote.Web;

namespace Tests.LiveServer;

[Collection(nameof(LiveReporter))]
public class CalnelioLiveServerTests(LiveServerFixture fixture)
{
    /// <summary>
    /// Instance has another declared type, and the cast exposes the concrete server's members used
    /// below.
    /// </summary>
    private static CalnelioLiveServer Server => (CalnelioLiveServer) CalnelioLiveServer.Instance;

    private static async Task WaitUntil(Func<bool> condition)
    {
        // Polls at most 200 times at 50 ms, about ten seconds, then asserts once more, so a
        // timeout fails the test instead of passing quietly.
        for (var i = 0; i < 200 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }

    [Fact]
    public async Task TheStartedHelperAnswersOverThePipeNotifiesAndExitsWhenTold()
    {
        var calls = new ConcurrentQueue<BrowserJsMethodCallbackEventArgs>();
        // The queue is concurrent because the test reads it while events may still be raised.
        EventHandler<BrowserJsMethodCallbackEventArgs> record = (_, e) => calls.Enqueue(e);
        Server.BrowserJsMethodCallback += record;
        try
        {
            // Once the deployed status reports true, the test waits for the helper process to
            // exist before sending engine calls.
            var deployed = await Server.GetEnvironmentDeployedStatusAsync();
            Assert.True(deployed.BusinessData!.IsEnvironmentDeployed);
            await WaitUntil(LiveProcessHelper.IsProcessExist);

            // Passes the fixture's current user, "teacher", which is the uid the later
            // notification is matched on.
            var init = await Server.InitEngineAsync(new InitEngineArgument(), "class-1", LiveServerFixture.CurrentUser, new List<LiveUserInfo>());
            var devices = await Server.GetDeviceListAsync(new GetDeviceListArgument { DeviceType = LiveDeviceTypes.Camera });
            var start = await Server.StartLiveAsync(new StartLiveArgument());

            Assert.True(init.IsSuccessful);
            Assert.True(devices.IsSuccessful);
            // The helper reports no cameras.
            Assert.Empty(devices.BusinessData!.DeviceInfos);
            Assert.True(start.IsSuccessful);
            // The helper reports the network state of the user named by SetLiveInfoAsync.
            await WaitUntil(() => calls.Any(x => x.MethodName == "NotifyUpdateLiveState" && x.MethodArgs!.Contains("\"uid\":\"teacher\"")));

            // Telling the server that the helper should exit ends the process, which breaks the
            // pipe.
            Server.NotifyLiveProgressExit();
            await WaitUntil(() => !LiveProcessHelper.IsProcessExist());
            // The pipe broke: the page is told the server crashed, with the break quality.
            await WaitUntil(() => calls.Any(x => x.MethodName == "NotifyUpdateLiveState" && x.MethodArgs!.Contains("\"isServerCrash\":true,\"upstreamQuality\":30")));
        }
        finally
        {
            // Unsubscribing and killing the helper here leave no handler or process behind for
            // later tests, even when an assertion fails.
            Server.BrowserJsMethodCallback -= record;
            LiveProcessHelper.Kill();
        }
    }

    [Fact]
    public async Task ARetriedDeploymentDownloadsAnOutdatedHelperAndThePageSeesTheProgress()
    {
        var deployment = fixture.Deployment;
        var calls = new ConcurrentQueue<BrowserJsMethodCallbackEventArgs>();
        EventHandler<BrowserJsMethodCallbackEventArgs> record = (_, e) => calls.Enqueue(e);
        Server.BrowserJsMethodCallback += record;
        // The fake reports an outdated package, so the retry takes the download path.
        deployment.Status = ResourceDownloadStatus.PackageOutOfDate;
        try
        {
            // The retry calls the fake's DownloadAsync, which records IsSilentUpdate. The
            // assertion below expects one non-silent download.
            Server.RetryEnvironmentDeployed();

            await WaitUntil(() => calls.Any(x => x.MethodName == "NotifyUpdateEnvironmentDeployedStatus"));
            Assert.Equal([false], deployment.SilentDownloads);
            // Single also checks that exactly one callback reached the page. The progress of 40 is
            // the value FakeDeployment.DownloadAsync sets.
            var status = JsonConvert.DeserializeObject<EnvironmentDeployedStatusData>(calls.Single().MethodArgs!)!;
            Assert.True(status.IsDownloading);
            Assert.Equal(40, status.DownloadProgress);
            Assert.False(status.IsEnvironmentDeployed);
        }
        finally
        {
            Server.BrowserJsMethodCallback -= record;
            // Restores the shared fake so that later tests see an installed helper.
            deployment.Status = ResourceDownloadStatus.UpToDate;
            deployment.DownloadState = DownloadState.None;
        }
    }

    [Fact]
    public void TheCurrentUsersBrokenUpstreamForcesEveryQualityToTheBreakCodeUntilItRecovers()
    {
        // Raises one status with every quality set to the same value and returns that object,
        // because the assertions read the server's changes from the same instance.
        UpdateLiveStatusInfo Report(string uid, int quality)
        {
            var status = new UpdateLiveStatusInfo
            {
                LiveNetworkStatus = new LiveNetworkStatus { Uid = uid, UpstreamQuality = quality },
                InteractionNetworkStatus = new InteractionNetworkStatus { Uid = uid, UpstreamQuality = quality, DownstreamQuality = quality },
            };
            Server.RaiseLiveNetworkStatusChanged(status);
            return status;
        }

        // While the current user is healthy, a report passes through unchanged.
        Assert.Equal(2, Report(LiveServerFixture.CurrentUser, 2).LiveNetworkStatus.UpstreamQuality);
        // Another user's quality of 30 is not carried over to later reports.
        Report("student", 30);
        // Another user's broken link leaves the session healthy.
        Assert.Equal(1, Report("student", 1).InteractionNetworkStatus.DownstreamQuality);

        // After the current user reports 30, later reports, even another user's quality of 1, come
        // out as 30 in all three fields.
        Report(LiveServerFixture.CurrentUser, 30);
        var other = Report("student", 1);
        Assert.Equal(30, other.LiveNetworkStatus.UpstreamQuality);
        Assert.Equal(30, other.InteractionNetworkStatus.UpstreamQuality);
        Assert.Equal(30, other.InteractionNetworkStatus.DownstreamQuality);

        // A healthy report from the current user lifts the rewrite, so the next report keeps its
        // own quality.
        Report(LiveServerFixture.CurrentUser, 2);
        Assert.Equal(1, Report("student", 1).InteractionNetworkStatus.DownstreamQuality);
    }

    [Fact]
    public async Task TheHelperCountsAsInstalledOnlyWhileItsInstallFolderExists()
    {
        // With the fixture's install info the helper folder exists, so the status is UpToDate.
        var provider = new CalnelioLiveDownloadProvider();
        Assert.Equal(ResourceDownloadStatus.UpToDate, await provider.GetResourceDownloadStatus());

        var cloudResource = EN.CloudResource;
        // A new install info whose Directory points at a path that does not exist.
        var installInfo = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid().ToString("N"), "InstallInfo.ini");
        ConfigurationFactory.FromFile(installInfo).SetValue(OnlineResourceKey.CalnelioLiveServer + ".Directory", installInfo + ".missing");
        // Swaps the global cloud resource. The finally block restores the fixture's one so that
        // other tests still find the helper.
        EN.ENStaticInfoHelper.SetCloudResource(new CloudResourceService(installInfo));
        try
        {
            var viewModel = new ResourceDownloadViewModel();
            // After the download the folder is still missing, so both the provider and the view
            // model report failure.
            await provider.DownloadAsync(viewModel);

            Assert.Equal(ResourceDownloadStatus.DownloadFailed, await provider.GetResourceDownloadStatus());
            Assert.Equal(DownloadState.DownloadFailed, viewModel.DownloadState);
        }
        finally
        {
            EN.ENStaticInfoHelper.SetCloudResource(cloudResource);
        }
    }
}
