using System.Collections.Generic;
using Sytazo.EasiNote.Cloud;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播间信息
/// </summary>
[JsonObject]
public class LiveInfo
{
    /// <summary>
    /// 用户ID
    /// </summary>
    [JsonProperty("userId")]
    public string UserId { get; set; }

    /// <summary>
    /// 课堂ID
    /// </summary>
    [JsonProperty("classId")]
    public string ClassId { get; set; }

    /// <summary>
    /// 笔记ID
    /// </summary>
    [JsonProperty("easinoteId")]
    public string EasiNoteId { get; set; }

    /// <summary>
    /// 用户信息
    /// </summary>
    [JsonProperty("userInfos")]
    public IList<LiveUserInfo> UserInfos { get; set; }
}
