/*
 * Builds and owns one live session for a class. The constructor wires a proxy to this room, builds
 * the live service from container-resolved upload parts and a per-class playback cache folder,
 * then creates a browser window whose page URL and user role come from the class id and the
 * extension info. Closing that window tells the live server the session is exiting and also
 * re-raises LiveWindowClosed to the room's owner. Diagnostic reports go into the data-collection
 * log with the installed server version attached. Dispose releases the service, the window and the
 * proxy, in that order.
 */
using System.Linq;
using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Cloud;
using Sytazo.IO;
using EasiNote.Audio;
using EasiNote.DocumentConversion;
using EasiNote.IndependentUpload;
using EasiNote.IndependentUpload.Business;
using EasiNote.Utils;
using Calnelio.Live.Api;
using Calnelio.Live.Server;
using Calnelio.Live.UI;
using Newtonsoft.Json;

namespace Calnelio.Live.Core;

/// <summary>
/// 一个直播间。
/// </summary>
public class LiveRoom : ILiveRoom
{
    /// <summary>
    /// Shared by every room; GetTempPlaybackFolder gives each class id its own cache folder under
    /// it.
    /// </summary>
    private static readonly UploadPathManager UploadPathManager = new UploadPathManager("CloudClassroom");
    private readonly ILiveRoomProxy _liveRoomProxy;
    private readonly LiveExtensionInfo? _extensionInfo;
    private bool _isDisposed;

    /// <summary>
    /// 实例化一个直播间。
    /// </summary>
    /// <param name="liveType"></param>
    /// <param name="classId"></param>
    /// <param name="extensionInfo"></param>
    public LiveRoom(LiveType liveType, string classId, LiveExtensionInfo extensionInfo)
    {
        _liveRoomProxy = new LiveRoomProxy(this);
        ClassId = classId;
        LiveType = liveType;
        _extensionInfo = extensionInfo;

        LiveService = CreateLiveService(classId);
        // Must run after _extensionInfo is assigned, because the window is built with
        // CurrentUserType, which reads the extension info.
        LiveWindow = CreateLiveWindow(_liveRoomProxy, classId);
        LiveWindow.Self.Closed += SelfOnClosed;
        // Each report becomes a LogData record filed under this class name. A null class id is
        // sent as an empty string, and the whole report is also serialized to JSON as the message.
        LiveReporter.Initialize((type1, type2, value, reportData) =>
        {
            var customMsgJson = JsonConvert.SerializeObject(reportData);
            EN.CollectionEs.Diagnosis.Report(new LogData
            {
                Category1 = nameof(LiveRoom),
                DataType1 = type1,
                DataType2 = type2,
                DataType3 = reportData.ClassId ?? "",
                DataType4 = reportData.Step,
                DataType5 = reportData.Source,
                Summary = reportData.Description,
                Message = customMsgJson,
                NumberValue = value,
            });
        });
        LiveReporter.UpdateServerVersion(GetServerVersion());
    }

    /// <summary>
    /// True from construction until the window reports itself closed.
    /// </summary>
    public bool IsLiving => !LiveWindow.IsClosed;

    public string ClassId { get; }
    public LiveType LiveType { get; }
    public ILiveWindow LiveWindow { get; }
    public ILiveService LiveService { get; }

    /// <summary>
    /// 当前直播间用户的类型
    /// </summary>
    public InteractionUserType CurrentUserType
        => GetCurrentInteractionUserType();

    /// <summary>
    /// 获取用户信息
    /// </summary>
    public IList<LiveUserInfo>? UserInfos => _extensionInfo?.UserInfos;

    public event EventHandler? LiveWindowClosed;

    public void ShowLiveRoom()
    {
        LiveWindow.SafelyShow();
    }

    public void Dispose()
    {
        // Closing the window during Dispose raises LiveWindowClosed, whose handler disposes the
        // room again; only the first call releases anything.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        LiveService.Dispose();
        LiveWindow.SafelyClose();
        _liveRoomProxy.Dispose();
    }

    private void SelfOnClosed(object sender, EventArgs e)
    {
        LiveWindowClosed?.Invoke(sender, e);
    }

    private ILiveService CreateLiveService(string classId)
    {
        var uploadProvider = Sytazo.Composition.Container.Current.Get<IUploadProvider>();
        var playbackUploadWebService = Sytazo.Composition.Container.Current.Get<PlaybackUploadWebService>();
        var playbackServer =
            new PlaybackServer(uploadProvider, playbackUploadWebService, classId, GetTempPlaybackFolder(classId));
        var deviceServer = new DeviceServer(classId);
        var converter = new ConversionManager(new List<ConversionConsumer> { new ConversionConsumer(), new ConversionConsumer() });
        return new LiveService(CalnelioLiveServer.Instance, playbackServer, deviceServer, converter);
    }

    private ILiveWindow CreateLiveWindow(ILiveRoomProxy liveRoomProxy, string classId)
    {
        // The class id fills the placeholder in the configured page URL format.
        var url = string.Format(CustomText.EnowLivePageUrl, classId);
        var window = new LiveBrowserWindow(new LiveBrowserCallback(liveRoomProxy), url, classId, CurrentUserType);
        // This handler notifies the live server that the session is exiting; the separate handler
        // on LiveWindow.Self passes the closure on to the room's owner.
        window.Closed += WindowOnClosed;
        return window;
    }

    private void WindowOnClosed(object sender, EventArgs e)
    {
        LiveService.CalnelioLiveServer.NotifyLiveProgressExit();
    }

    private static string GetTempPlaybackFolder(string classId)
    {
        return UploadPathManager.GetCacheFolder(classId);
    }

    private static int GetServerVersion()
    {
        // Only the version output is used. Any failure is logged and reported as version 0.
        try
        {
            EN.CloudResource.GetInstallInfo(OnlineResourceKey.CalnelioLiveServer, out var version, out var _,
                out var _);
            return version;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            return 0;
        }
    }

    private InteractionUserType GetCurrentInteractionUserType()
    {
        // Falls back to Teacher when there is no extension info, no user list, or no entry flagged
        // as current. Otherwise the type string is compared with the enum name ignoring case, so
        // "teacher" gives Teacher, while "Student", any other text or a null type gives Student.
        var currentUserInfo = _extensionInfo?.UserInfos?.FirstOrDefault(x => x.IsCurrentUser);

        if (currentUserInfo == null)
        {
            return InteractionUserType.Teacher;
        }

        return string.Equals(currentUserInfo.Type, InteractionUserType.Teacher.ToString(), StringComparison.OrdinalIgnoreCase)
            ? InteractionUserType.Teacher
            : InteractionUserType.Student;
    }
}
