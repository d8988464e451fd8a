using System.Collections.Generic;
using Sytazo.EasiNote.Cloud;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播房间接口
/// </summary>
public interface ILiveRoom : IDisposable
{
    /// <summary>
    /// 是否正在直播
    /// </summary>
    bool IsLiving { get; }

    /// <summary>
    /// 所在直播房间ClassId
    /// </summary>
    string ClassId { get; }

    /// <summary>
    /// 直播类型
    /// </summary>
    LiveType LiveType { get; }

    /// <summary>
    /// 直播界面
    /// </summary>
    ILiveWindow LiveWindow { get; }

    /// <summary>
    /// 直播业务逻辑
    /// </summary>
    ILiveService LiveService { get; }

    /// <summary>
    /// 当前用户在直播房间中的类型
    /// </summary>
    InteractionUserType CurrentUserType { get; }

    /// <summary>
    /// Null until user information is available for the room.
    /// </summary>
    IList<LiveUserInfo>? UserInfos { get; }

    /// <summary>
    /// Shows the window of this room.
    /// </summary>
    void ShowLiveRoom();

    /// <summary>
    /// Raised when the live window closes.
    /// </summary>
    event EventHandler LiveWindowClosed;
}
