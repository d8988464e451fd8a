/*
 * Drives LiveRoomProxy over a LiveService built from the shared live server instance and a new
 * PlaybackServer in a temporary folder. A minimal ILiveRoom reports a living audio room for a
 * teacher. NewRoom passes null for the upload provider and the device server, so only calls that
 * avoid them are exercised. The tests check that only the first successful stop sets the record
 * end time, that consumption is sampled promptly, and how device settings fail.
 */
using Calnelio.Live.Api;
using Calnelio.Live.Core;
using Calnelio.Live.Server;
using EasiNote.DocumentConversion;
using EasiNote.IndependentUpload;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using Tests.LiveServer;

namespace Tests.LiveCore;

/// <summary>
/// The proxy behind the room's web calls, over the live server that talks to the helper stand-in
/// (one per process, so in the collection of the live server's tests) and a playback server.
/// </summary>
[Collection(nameof(LiveReporter))]
public class LiveRoomProxyTests(LiveServerFixture fixture)
{
    private static (LiveRoomProxy Proxy, PlaybackServer Playback) NewRoom()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "room-" + Guid.NewGuid().ToString("N"))).FullName;
        // The class id "class-1" matches the Room's ClassId.
        var playback = new PlaybackServer(null!, new PlaybackUploadWebService(), "class-1", folder);
        // The device server needs a WPF application; these calls do not reach it.
        var service = new LiveService(CalnelioLiveServer.Instance, playback, null!, new ConversionManager(new List<ConversionConsumer>()));
        return (new LiveRoomProxy(new Room(service)), playback);
    }

    [Fact]
    public async Task OnlyTheFirstSuccessfulStopFixesTheRecordEndTime()
    {
        fixture.Deployment.Status = ResourceDownloadStatus.UpToDate;
        var (proxy, playback) = NewRoom();
        try
        {
            // With no helper process the stop fails and leaves the timestamp unset.
            LiveProcessHelper.Kill();
            var withoutHelper = await proxy.StopLiveAsync();
            Assert.False(withoutHelper.IsSuccessful);
            Assert.Null(playback.SuccessStopRecordTimeStamp);

            // Asking for the deployed status is followed by a wait of up to about ten seconds for
            // the helper process to appear.
            await proxy.GetEnvironmentDeployedStatusAsync();
            for (var i = 0; i < 200 && !LiveProcessHelper.IsProcessExist(); i++)
            {
                await Task.Delay(50);
            }

            await proxy.StopLiveAsync();
            var first = playback.SuccessStopRecordTimeStamp;
            // The delay means a second timestamp, had one been taken, would differ from the first,
            // so equality shows the second stop kept the first value.
            await Task.Delay(20);
            await proxy.StopLiveAsync();

            Assert.NotNull(first);
            Assert.Equal(first, playback.SuccessStopRecordTimeStamp);
        }
        finally
        {
            LiveProcessHelper.Kill();
        }
    }

    [Fact]
    public async Task ConsumptionIsSampledWithoutWaitingOutTheTimeout()
    {
        var (proxy, _) = NewRoom();

        // The 10-second bound fails the test if the call waits out a longer timeout instead of
        // sampling.
        var result = await proxy.GetConsumptionInfoAsync().WaitAsync(TimeSpan.FromSeconds(10));

        Assert.True(result.IsSuccessful);
        Assert.True(result.BusinessData!.Ram > 0);
    }

    [Fact]
    public async Task DeviceSettingsRefuseOtherDeviceTypesAndStopAtAFailedVolume()
    {
        var (proxy, _) = NewRoom();

        var camera = await proxy.SetDeviceSettingAsync(new SetDeviceSettingArgument { DeviceType = "camera", Id = "cam" });
        var microphone = await proxy.SetDeviceSettingAsync(new SetDeviceSettingArgument
        {
            DeviceType = "microphone", Id = "mic", Volume = new ValueInfo { Value = 0.5f }, Enhance = new ValueInfo { Value = 1 }
        });

        // Camera settings are refused with NotSupportedDeviceType.
        Assert.Equal(LiveTaskResultCode.NotSupportedDeviceType, camera.ResultCode);
        // The result code and the message prefix, which names the device id mic, show the failure
        // came at the volume step.
        Assert.Equal(LiveTaskResultCode.GetDeviceSettingFailed, microphone.ResultCode);
        Assert.StartsWith("设置设备mic音量信息失败", microphone.Message);
    }

    /// <summary>
    /// Gives fixed answers for a teacher in an audio room, and disposing the room disposes the
    /// service.
    /// </summary>
    private sealed class Room(ILiveService service) : ILiveRoom
    {
        public bool IsLiving => true;
        public string ClassId => "class-1";
        public LiveType LiveType => LiveType.Audio;
        public ILiveWindow LiveWindow => null!;
        public ILiveService LiveService => service;
        public InteractionUserType CurrentUserType => InteractionUserType.Teacher;
        public IList<LiveUserInfo>? UserInfos => new List<LiveUserInfo>();
        public event EventHandler? LiveWindowClosed { add { } remove { } }
        public void ShowLiveRoom() { }
        public void Dispose() => service.Dispose();
    }
}
