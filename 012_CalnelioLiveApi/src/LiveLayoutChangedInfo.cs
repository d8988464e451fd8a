using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 直播布局信息改变反馈
    /// </summary>
    [JsonObject]
    public class LiveLayoutChangedInfo
    {
        /// <summary>
        /// 拼接布局的画面信息集合
        /// </summary>
        [JsonProperty("stitchInfos")]
        public IList<StitchInfo> StitchInfos { get; set; }

        /// <summary>
        /// 变换的信息集合
        /// </summary>
        [JsonProperty("transformInfos")]
        public IList<TransformInfo> TransformInfos { get; set; }
    }

    /// <summary>
    /// 拼接画面信息
    /// </summary>
    [JsonObject]
    public class StitchInfo
    {
        /// <summary>
        /// 用户Uid
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// 所在布局中的顺序位置(从0开始)
        /// </summary>
        [JsonProperty("index")]
        public int Index { get; set; }
    }

    /// <summary>
    /// 画面放大倍数
    /// </summary>
    [JsonObject]
    public class ScaleSize
    {
        /// <summary>
        /// x倍数
        /// </summary>
        [JsonProperty("scaleX")]
        public double ScaleX { get; set; }

        /// <summary>
        /// y倍数
        /// </summary>
        [JsonProperty("scaleY")]
        public double ScaleY { get; set; }
    }

    /// <summary>
    /// 画面变换信息
    /// </summary>
    [JsonObject]
    public class TransformInfo
    {
        /// <summary>
        /// 变动的类型
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 用户uid
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// 画面所属的流
        /// </summary>
        [JsonProperty("pullStreamKey")]
        public string PullStreamKey { get; set; }

        /// <summary>
        /// 新的偏移位置信息
        /// </summary>
        [JsonProperty("location")]
        public Location Location { get; set; }

        /// <summary>
        /// 画面放大倍数
        /// </summary>
        [JsonProperty("scaleSize")]
        public ScaleSize ScaleSize { get; set; }

        /// <summary>
        /// 是否放到最大化
        /// </summary>
        [JsonProperty("isMaximization")]
        public bool IsMaximization { get; set; }
    }
}
