using System.Collections.Generic;
using Sytazo.EasiNote.Hardware;
using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 设备集合
    /// </summary>
    [JsonObject]
    public class DeviceCollection
    {
        /// <summary>
        /// 设备集合
        /// </summary>
        [JsonProperty("deviceList")]
        public List<GeneralDeviceInfo> DeviceInfos { get; set; }
    }
}
