using System.Windows;

namespace Sytazo.Windows
{
    /// <summary>
    /// 自适应资源生效的窗口条件
    /// </summary>
    public class AdaptiveCondition
    {
        /// <summary>
        /// 获取或设置窗口的最小宽度
        /// </summary>
        public double MinWindowWidth { get; set; }

        /// <summary>
        /// 获取或设置窗口的最小尺寸
        /// </summary>
        public Size MinWindowSize { get; set; }
    }
}
