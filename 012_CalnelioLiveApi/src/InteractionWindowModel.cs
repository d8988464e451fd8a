using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

#region 用于业务逻辑收发参数

/// <summary>
/// 多用户上下线数据类型
/// </summary>
[JsonObject]
public class InteractionUserChangedInfo
{
    /// <summary>
    /// 有新上线的用户uid集合
    /// </summary>
    [JsonProperty("joinedUsers")]
    public List<string> JoinedUsers { get; set; }

    /// <summary>
    /// 有下线用户的uid集合
    /// </summary>
    [JsonProperty("leftUsers")]
    public List<string> LeftUsers { get; set; }
}

/// <summary>
/// 更新互动窗音量数据类型
/// </summary>
[JsonObject]
public class UpdateInteractionVolumeStatusInfo
{
    /// <summary>
    /// 用户音量状态信息(批量)
    /// </summary>
    [JsonProperty("userVolumeStatus")]
    public List<InteractionUserVolumeStatus> UserVolumeStatus { get; set; }
}

/// <summary>
/// 更新互动窗音量数据类型
/// </summary>
[JsonObject]
public class InteractionUserVolumeStatus
{
    /// <summary>
    /// 用户id
    /// </summary>
    [JsonProperty("uid")]
    public string Uid { get; set; }

    /// <summary>
    /// 音量
    /// </summary>
    [JsonProperty("volume")]
    public float Volume { get; set; }
}

/// <summary>
/// 窗口按钮被点击后传递给cc的信息
/// </summary>
[JsonObject]
public class InteractionWindowButtonClickedInfo
{
    /// <summary>
    /// 窗口按钮被点击后传递给cc的信息
    /// </summary>
    /// <param name="uid">用户id</param>
    /// <param name="buttonName">按钮名</param>
    public InteractionWindowButtonClickedInfo(string uid, string buttonName)
    {
        // Uid and ButtonName have no setters, so this constructor is the only place they get
        // values. With no parameterless constructor, Newtonsoft.Json deserializes this type by
        // matching the parameter names "uid" and "buttonName" to the JSON keys. Renaming these
        // parameters would leave those properties unset on deserialization. A null uid is stored
        // as an empty string, so "uid" serializes as "" rather than null.
        Uid = uid ?? string.Empty;
        // Unlike uid, buttonName is stored as passed, so a null value serializes as null.
        ButtonName = buttonName;
    }

    /// <summary>
    /// 用户id
    /// </summary>
    [JsonProperty("uid")]
    public string Uid { get; }

    /// <summary>
    /// 按钮名
    /// </summary>
    [JsonProperty("buttonName")]
    public string ButtonName { get; }

    /// <summary>
    /// 点击后是否选中
    /// </summary>
    [JsonProperty("isChecked")]
    public bool IsChecked { get; set; }
}

/// <summary>
/// 重置窗口布局信息的数据类型
/// </summary>
[JsonObject]
public class InteractionWindowResetInfo
{
    /// <summary>
    /// 是否重置所有
    /// </summary>
    [JsonProperty("resetAll")]
    public bool ResetAll { get; set; }

    /// <summary>
    /// uid列表(需要重置的互动窗)
    /// </summary>
    [JsonProperty("uidList")]
    public List<string> UidList { get; set; }
}

/// <summary>
/// 调整窗口大小信息的数据类型
/// </summary>
[JsonObject]
public class InteractionWindowResizeInfo : UserInfo
{
    /// <summary>
    /// 互动窗网页的url(用于判断Rect是否是菜单栏,左下角的数据)
    /// </summary>
    [JsonProperty("url")]
    public string Url { get; set; }

    /// <summary>
    /// 宽高
    /// </summary>
    [JsonProperty("rect")]
    public Rect Rect { get; set; }
}

/// <summary>
/// 传入窗口切换的状态（最大化/还原）
/// </summary>
[JsonObject]
public class InteractionWindowTransformationState : UserInfo
{
    /// <summary>
    /// 修改窗口状态
    /// </summary>
    [JsonProperty("state")]
    public string State { get; set; }
}

#endregion

#region 用于和Web端交互的ViewModel

/// <summary>
/// 互动窗口ViewModel
/// </summary>
[JsonObject]
public class InteractionWindowViewModelBase
{
    /// <summary>
    /// 用户id
    /// </summary>
    [JsonProperty("uid")]
    public string Uid { get; set; }

    /// <summary>
    /// 昵称(电脑名)
    /// </summary>
    [JsonProperty("nickname")]
    public string Nickname { get; set; }
}

/// <summary>
/// 互动窗口ViewModel
/// </summary>
[JsonObject]
public class InteractionWindowViewModel : InteractionWindowViewModelBase
{
    /// <summary>
    /// 消息类型
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; }

    /// <summary>
    /// 是否静音
    /// </summary>
    [JsonProperty("isMute")]
    public bool? IsMute { get; set; }

    /// <summary>
    /// 音量(0~1;静音时仍然会传递)
    /// </summary>
    [JsonProperty("volume")]
    public float? Volume { get; set; }

    /// <summary>
    /// 摄像头是否禁用
    /// </summary>
    [JsonProperty("isCameraMute")]
    public bool? IsCameraMute { get; set; }

    /// <summary>
    /// 远端摄像头是否授权
    /// </summary>
    [JsonProperty("isAuthorized")]
    public bool? IsAuthorized { get; set; }

    /// <summary>
    /// 是否上台(包括摄像头上台和码流上台)
    /// </summary>
    [JsonProperty("isOnStage")]
    public bool? IsOnStage { get; set; }

    /// <summary>
    /// 奖杯数量
    /// </summary>
    [JsonProperty("trophiesCount")]
    public int? TrophiesCount { get; set; }

    /// <summary>
    /// 标签信息
    /// </summary>
    [JsonProperty("tagInfo")]
    public InteractionWindowTagInfo TagInfo { get; set; }

    /// <summary>
    /// 扩展屏信息
    /// </summary>
    [JsonProperty("screenExtension")]
    public InteractionWindowScreenExtension ScreenExtension { get; set; }
}

/// <summary>
/// 扩展屏标签信息
/// </summary>
[JsonObject]
public class InteractionWindowTagInfo
{
    /// <summary>
    /// 显示文本
    /// </summary>
    [JsonProperty("text")]
    public string Text { get; set; }

    /// <summary>
    /// 是否显示标签
    /// </summary>
    [JsonProperty("isVisible")]
    public bool IsVisible { get; set; }
}

/// <summary>
/// 扩展屏信息
/// </summary>
[JsonObject]
public class InteractionWindowScreenExtension
{
    /// <summary>
    /// 是否副屏
    /// </summary>
    [JsonProperty("isViceDisplay")]
    public bool IsViceDisplay { get; set; }
}

#endregion

#region 用于ChannelProxyService(互动窗进程与主进程)

/// <summary>
/// 窗口渲染时的状态信息（主进程传给互动窗进程）
/// </summary>
[JsonObject]
public class InteractiveWindowRenderInfo : UserInfo
{
    /// <summary>
    /// 窗口句柄（如果不是窗口渲染，传-1）
    /// </summary>
    [JsonProperty("hWnd")]
    public long HWnd { get; set; }

    /// <summary>
    /// 窗口渲染状态
    /// </summary>
    [JsonProperty("renderState")]
    public RenderState RenderState { get; set; }

    /// <summary>
    /// 当前组件类型
    /// </summary>
    [JsonProperty("guid")]
    public string Guid { get; set; }
}

#endregion
