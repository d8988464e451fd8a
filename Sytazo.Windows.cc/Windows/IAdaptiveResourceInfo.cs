using System.Collections.Generic;

namespace Sytazo.Windows
{
    /// <summary>
    /// 自适应资源的断点信息：如何把一个宽度断点写入 <see cref="AdaptiveCondition"/>
    /// </summary>
    public interface IAdaptiveResourceInfo
    {
        /// <summary>
        /// 获取各宽度断点对应的资源键格式
        /// </summary>
        Dictionary<double, string> AdaptiveResourceFormats { get; }

        /// <summary>
        /// 把宽度断点写入条件
        /// </summary>
        void AssignAdaptiveValue(AdaptiveCondition condition, double value);
    }
}
