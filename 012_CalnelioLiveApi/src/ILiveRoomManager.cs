using Sytazo.EasiNote.Cloud;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播房间管理器
/// </summary>
public interface ILiveRoomManager
{
    /// <summary>
    /// 当前直播房间
    /// </summary>
    ILiveRoom? Current { get; }

    /// <summary>
    /// 打开音频直播房间界面
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="extensionInfo"></param>
    public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo);

    /// <summary>
    /// 打开视频直播房间界面
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="extensionInfo"></param>
    public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo);
}
