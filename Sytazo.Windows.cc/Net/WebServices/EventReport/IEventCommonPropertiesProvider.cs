using System.Collections.Generic;

namespace Sytazo.Net.WebServices.EventReport
{
    /// <summary>
    /// 提供每个统计事件都带上的公共属性
    /// </summary>
    public interface IEventCommonPropertiesProvider
    {
        /// <summary>
        /// 生成公共属性
        /// </summary>
        IDictionary<string, object> BuildCommonProperties();

        /// <summary>
        /// 在上报前筛选公共属性，返回实际上报的属性
        /// </summary>
        IDictionary<string, object> FilterCommonProperties(IDictionary<string, object> commonProperties);
    }
}
