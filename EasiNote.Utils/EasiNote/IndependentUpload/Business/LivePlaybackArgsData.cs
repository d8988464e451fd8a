using Newtonsoft.Json;

namespace EasiNote.IndependentUpload.Business;

/// <summary>
/// 网页传入的直播回放上传参数
/// </summary>
[JsonObject]
public class LivePlaybackArgsData
{
    /// <summary>
    /// 回放所属的胶囊 Id
    /// </summary>
    [JsonProperty("capsuleId")]
    public long CapsuleId { get; set; }
}
