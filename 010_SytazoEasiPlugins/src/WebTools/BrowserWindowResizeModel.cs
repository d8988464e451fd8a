using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Sytazo.EasiPlugins.WebTools
{
    /// <summary>
    /// 网页发送窗口大小变化请求的数据类型。
    /// </summary>
    [DataContract]
    public class BrowserWindowResizeModel
    {
        /// <summary>
        /// 指示当前窗口体大小。
        /// </summary>
        [DataMember(Name = "frameWidth")]
        public double FrameWidth { get; set; }

        /// <inheritdoc cref="FrameWidth"/>
        [DataMember(Name = "frameHeight")]
        public double FrameHeight { get; set; }

        /// <summary>
        /// 指示窗口显示大小的单位。
        /// </summary>
        [DataMember(Name = "lengthUnit")]
        [JsonConverter(typeof(StringEnumConverter), true)]
        public WindowContentLengthUnit LengthUnit { get; set; }

        /// <summary>
        /// 指示触发的窗口调整大小的方向。
        /// </summary>
        [DataMember(Name = "resizeDirection")]
        [JsonConverter(typeof(StringEnumConverter), true)]
        public WindowResizeDirection ResizeDirection { get; set; }
    }
}
