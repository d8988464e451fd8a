/*
 * Keeps at most one live room as Current and reuses it while its window is open. Opening a room
 * when none is living schedules creation on the WPF dispatcher. Creation disposes any previous
 * room, restarts the helper process in the background and subscribes to the new window's closure.
 * Window closure and account logout both dispose Current and reset it to null.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Auth;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Cloud;
using Sytazo.IO;
using Calnelio.Live.Api;
using Calnelio.Live.Core;
using Calnelio.Live.Server;

namespace Calnelio.Live.Core;

/// <summary>
/// 直播间管理类。
/// </summary>
public class LiveRoomManager : ILiveRoomManager
{
    /// <summary>
    /// 当前直播间或者 <c>null</c>。
    /// </summary>
    public ILiveRoom? Current { get; private set; }

    /// <summary>
    /// 实例化一个直播间管理类。
    /// </summary>
    public LiveRoomManager()
    {
        ((IAccountLoginProvider)EN.Account).UserLogout += AccountOnUserLogout;
    }

    public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo)
    {
        // Checked on the caller's thread. If no WPF application exists, the dispatch below is
        // skipped and nothing opens.
        if (Current?.IsLiving == true)
        {
            Log.Info($"[云课堂] 存在旧的直播间，直接唤起该直播间{Current.ClassId}！");
            Current.ShowLiveRoom();
            return;
        }

        Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            CreateLiveRoom(LiveType.Audio, classId, extensionInfo).ShowLiveRoom();
        });
    }

    public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo)
    {
        if (Current?.IsLiving == true)
        {
            Log.Info($"[云课堂] 存在旧的直播间，直接唤起该直播间{Current.ClassId}！");
            Current.ShowLiveRoom();
            return;
        }

        Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            CreateLiveRoom(LiveType.Video, classId, extensionInfo).ShowLiveRoom();
        });
    }

    /// <summary>
    /// The process restart is not awaited, so the room is built while the kill, the 500 ms pause
    /// and the relaunch are still in progress.
    /// </summary>
    private ILiveRoom CreateLiveRoom(LiveType liveType, string classId, LiveExtensionInfo extensionInfo)
    {
        // 直接 pkill 学习平板版下载的 protocolserver，避免被抢占流程
        _ = Task.Run(async () =>
        {
            LiveProcessHelper.Kill();
            // Sleep 500ms，给进程的 kill 一点点时间
            await Task.Delay(500);
            LiveProcessHelper.Run();
        });

        // The old room's service and window are released before Current is replaced.
        Current?.Dispose();
        Current = new LiveRoom(liveType, classId, extensionInfo);
        Current.LiveWindowClosed += CurrentOnLiveWindowClosed;
        return Current;
    }

    private void CurrentOnLiveWindowClosed(object? sender, EventArgs e)
    {
        Current?.Dispose();
        Current = null;
    }

    private void AccountOnUserLogout(object? sender, LogoutEventArgs e)
    {
        // Marshalled to the dispatcher so that disposal, which closes the window, runs on the UI
        // thread like room creation.
        Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            Current?.Dispose();
            Current = null;
        });
    }
}
