using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 布局设置
    /// </summary>
    [JsonObject]
    public class LiveLayoutConfig
    {
        /// <summary>
        /// 布局类型
        /// </summary>
        [JsonProperty("layoutType")]
        public string LayoutType { get; set; }

        /// <summary>
        /// 布局数据
        /// </summary>
        [JsonProperty("layoutData")]
        public LayoutData LayoutData { get; set; }
    }

    /// <summary>
    /// 布局数据
    /// </summary>
    [JsonObject]
    public class LayoutData
    {
        /// <summary>
        /// 布局容器的大小
        /// </summary>
        [JsonProperty("rect")]
        public Rect Rect { get; set; }

        /// <summary>
        /// 拼接布局的画面信息
        /// </summary>
        [JsonProperty("transformInfos")]
        public IList<TransformInfo> TransformInfos { get; set; }
    }
}
