using System.Collections.Generic;
using System.Windows;

namespace Sytazo.Windows
{
    /// <summary>
    /// 支持尺寸断点的自适应资源信息
    /// </summary>
    public interface IAdaptiveResourceInfo2 : IAdaptiveResourceInfo
    {
        /// <summary>
        /// 获取各尺寸断点对应的资源键格式
        /// </summary>
        Dictionary<Size, string> AdaptiveResourceFormats2 { get; }

        /// <summary>
        /// 把尺寸断点写入条件
        /// </summary>
        void AssignAdaptiveValue(AdaptiveCondition condition, Size value);
    }
}
