using System;

namespace Sytazo.Windows.TextEditorPlus
{
    /// <summary>
    /// 文本编辑器可开关的功能
    /// </summary>
    [Flags]
    public enum Features
    {
        None = 0,

        /// <summary>
        /// 只读时可以点击超链接
        /// </summary>
        HyperlinkReadOnlyFeature = 1,
    }

    /// <summary>
    /// 文本编辑器当前开启的功能，默认全部开启
    /// </summary>
    public class FeatureSet
    {
        public Features Enabled { get; private set; } = Features.HyperlinkReadOnlyFeature;

        /// <summary>
        /// 关闭 <paramref name="features"/>
        /// </summary>
        public void Exclusive(Features features) => Enabled &= ~features;
    }
}
