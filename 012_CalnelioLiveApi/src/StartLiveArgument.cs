using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 开始直播参数
    /// </summary>
    [JsonObject]
    public class StartLiveArgument
    {
        /// <summary>
        /// 用户类型
        /// </summary>
        [JsonProperty("liveType")]
        public string LiveType { get; set; }

        /// <summary>
        /// 直播参数
        /// </summary>
        [JsonProperty("liveArgs")]
        public LiveArgs LiveArgs { get; set; }

        /// <summary>
        /// 硬件Id参数
        /// </summary>
        [JsonProperty("deviceInfo")]
        public LiveDeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// 互动窗参数
        /// </summary>
        [JsonProperty("interactionArgs")]
        public LiveInteractionArgs InteractionArgs { get; set; }
    }

    /// <summary>
    /// 直播参数
    /// </summary>
    [JsonObject]
    public class LiveArgs
    {
        /// <summary>
        /// cc相关参数
        /// </summary>
        [JsonProperty("mixType")]
        public int MixType { get; set; }

        /// <summary>
        /// 默认都用0
        /// </summary>
        [JsonProperty("cdnMode")]
        public int CdnMode { get; set; }

        /// <summary>
        /// 回放文件路径相关参数
        /// </summary>
        [JsonProperty("playbackPath")]
        public string PlaybackPath { get; set; }

        /// <summary>
        /// 推拉流地址
        /// </summary>
        [JsonProperty("streamList")]
        public IList<LiveStreamInfo> StreamList { get; set; }
    }

    /// <summary>
    /// 互动服参数
    /// </summary>
    [JsonObject]
    public class LiveInteractionArgs
    {
        /// <summary>
        /// 是否开启互动(开始直播只需要添加一次参数，提供该参数以方便在直播过程中热切换到互动教学)
        /// </summary>
        [JsonProperty("interactionEnabled")]
        public bool InteractionEnabled { get; set; }

        /// <summary>
        /// 直播暂用的互动数(用户端只显示直播使用的互动数,不包括额外互动数占用的人数)
        /// </summary>
        [JsonProperty("interactionCount")]
        public int InteractionCount { get; set; }

        /// <summary>
        /// 声网相关配置
        /// </summary>
        [JsonProperty("roomInfo")]
        public RoomInfo RoomInfo { get; set; }

        /// <summary>
        /// 移动摄像头相关配置
        /// </summary>
        [JsonProperty("removableCameraConfig")]
        public RemovableCameraConfig RemovableCameraConfig { get; set; }
    }

    /// <summary>
    /// 移动摄像头配置
    /// </summary>
    [JsonObject]
    public class RemovableCameraConfig
    {
        /// <summary>
        /// 最大数量(包含客户端已经使用的数目)
        /// </summary>
        [JsonProperty("maxCount")]
        public int MaxCount { get; set; }

        /// <summary>
        /// 推拉流地址
        /// </summary>
        [JsonProperty("streamList")]
        public IList<LiveStreamInfo> StreamList { get; set; }
    }

    /// <summary>
    /// 直播推拉流地址信息
    /// </summary>
    [JsonObject]
    public class LiveStreamInfo
    {
        /// <summary>
        /// 推流地址
        /// </summary>
        [JsonProperty("pushStreamUrl")]
        public string PushStreamUrl { get; set; }

        /// <summary>
        /// 拉流的秘钥
        /// </summary>
        [JsonProperty("pullStreamKey")]
        public string PullStreamKey { get; set; }

        /// <summary>
        /// 该流已经使用的次数
        /// </summary>
        public int UsedTimes { get; set; }
    }

    /// <summary>
    /// 声网RoomInfo
    /// </summary>
    public class RoomInfo
    {
        /// <summary>
        /// 房间Id
        /// </summary>
        [JsonProperty("roomId")]
        public string RoomId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        [JsonProperty("userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 互动Uid
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        [JsonProperty("token")]
        public string Token { get; set; }
    }

    /// <summary>
    /// 结束直播数据
    /// </summary>
    [JsonObject]
    public class StopLiveData
    {
        /// <summary>
        /// 开始直播时间
        /// </summary>
        [JsonProperty("startTime")]
        public long StartTime { get; set; }

        /// <summary>
        /// 结束直播时间
        /// </summary>
        [JsonProperty("endTime")]
        public long EndTime { get; set; }
    }

    /// <summary>
    /// 更新直播状态数据
    /// </summary>
    [JsonObject]
    public class UpdateLiveStatusInfo
    {
        /// <summary>
        /// 直播质量状态
        /// </summary>
        [JsonProperty("liveStatus")]
        public LiveNetworkStatus LiveNetworkStatus { get; set; }

        /// <summary>
        /// 互动质量状态
        /// </summary>
        [JsonProperty("interactionStatus")]
        public InteractionNetworkStatus InteractionNetworkStatus { get; set; }

        /// <summary>
        /// 流ID
        /// </summary>
        [JsonProperty("streamId")]
        public string StreamId { get; set; }
    }

    /// <summary>
    /// 直播状态（质量）
    /// </summary>
    [JsonObject]
    public class LiveNetworkStatus
    {
        /// <summary>
        /// 用户UID
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// 服务器崩溃
        /// </summary>
        [JsonProperty("isServerCrash")]
        public bool IsServerCrash { get; set; }

        /// <summary>
        /// 网络质量
        /// 1:网络质量极佳
        /// 2:网络质量很好，音视频通话流畅
        /// 3:网络质量好，但对音视频通话稍有影响
        /// 4:网络质量一般，对音视频通话有一定影响
        /// 5:网络质量差，不能进行音视频通话
        /// 6:当前网络不可用，无法进行音视频通话
        /// 0:网络质量未知
        /// 对应的礼物：
        /// 徽章：
        /// 优：1、2
        /// 良：3
        /// 中：4
        /// 差：5
        /// 无：6
        /// </summary>
        [JsonProperty("upstreamQuality")]
        public int UpstreamQuality { get; set; }
    }

    /// <summary>
    /// 互动状态（质量）
    /// </summary>
    [JsonObject]
    public class InteractionNetworkStatus
    {
        /// <summary>
        /// 用户UID
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// 网络质量(上行)
        /// 1:网络质量极佳
        /// 2:网络质量很好，音视频通话流畅
        /// 3:网络质量好，但对音视频通话稍有影响
        /// 4:网络质量一般，对音视频通话有一定影响
        /// 5:网络质量差，不能进行音视频通话
        /// 6:当前网络不可用，无法进行音视频通话
        /// 0:网络质量未知
        /// 对应的礼物：
        /// 徽章：
        /// 优：1、2
        /// 良：3
        /// 中：4
        /// 差：5
        /// 无：6
        /// </summary>
        [JsonProperty("upstreamQuality")]
        public int UpstreamQuality { get; set; }

        /// <summary>
        /// 网络质量(下行)
        /// 1:网络质量极佳
        /// 2:网络质量很好，音视频通话流畅
        /// 3:网络质量好，但对音视频通话稍有影响
        /// 4:网络质量一般，对音视频通话有一定影响
        /// 5:网络质量差，不能进行音视频通话
        /// 6:当前网络不可用，无法进行音视频通话
        /// 0:网络质量未知
        /// 对应的礼物：
        /// 徽章：
        /// 优：1、2
        /// 良：3
        /// 中：4
        /// 差：5
        /// 无：6
        /// </summary>
        [JsonProperty("downstreamQuality")]
        public int DownstreamQuality { get; set; }
    }

    /// <summary>
    /// 直播回放总时间
    /// </summary>
    [JsonObject]
    public class LivePlaybackTotalTime
    {
        /// <summary>
        /// 总时间(单位：ms）
        /// </summary>
        [JsonProperty("milliseconds")]
        public long Milliseconds { get; set; }
    }

    /// <summary>
    /// 当前直播回放上传进度
    /// </summary>
    [JsonObject]
    public class LivePlaybackUploadProgress
    {
        /// <summary>
        /// 上传进度
        /// </summary>
        [JsonProperty("progress")]
        public double Progress { get; set; }
    }

    /// <summary>
    /// 直播中的数据
    /// </summary>
    [JsonObject]
    public class LiveReportData
    {
        /// <summary>
        /// 数据源(具体位置)
        /// </summary>
        [JsonProperty("source")]
        public string Source { get; set; } = "client";

        /// <summary>
        /// 相对时间戳(Stopwatch.GetTimestamp())
        /// </summary>
        [JsonProperty("timestamp")]
        public long Timestamp { get; set; }

        /// <summary>
        /// 课堂id
        /// </summary>
        [JsonProperty("classId")]
        public string ClassId { get; set; }

        /// <summary>
        /// 直播的阶段
        /// </summary>
        [JsonProperty("step")]
        public string Step { get; set; }

        /// <summary>
        /// 补充说明
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// CC返回的参数
        /// </summary>
        [JsonProperty("param")]
        public string Parameter { get; set; }

        /// <summary>
        /// CC返回的结果
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }
    }
}
