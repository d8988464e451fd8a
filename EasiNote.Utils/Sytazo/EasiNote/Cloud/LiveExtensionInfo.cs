using Newtonsoft.Json;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 打开直播房间时附带的扩展信息
/// </summary>
[JsonObject]
public class LiveExtensionInfo
{
    /// <summary>
    /// 房间内的用户信息
    /// </summary>
    [JsonProperty("userInfos")]
    public IList<LiveUserInfo>? UserInfos { get; set; }
}

/// <summary>
/// 直播房间内的用户信息
/// </summary>
[JsonObject]
public class LiveUserInfo
{
    /// <summary>
    /// 是否当前登录的用户
    /// </summary>
    [JsonProperty("isCurrentUser")]
    public bool IsCurrentUser { get; set; }

    /// <summary>
    /// 用户类型，如 "teacher"、"student"
    /// </summary>
    [JsonProperty("type")]
    public string? Type { get; set; }
}
