using System;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Features.Elements.Images
{
    /// <summary>
    /// 图片元素
    /// </summary>
    public class Picture : Element
    {
        /// <summary>
        /// 元素的 Id
        /// </summary>
        public string Id { get; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// 附加的扩展（如读取文稿时未识别的属性）
        /// </summary>
        public ElementExtensionCollection? Extensions { get; } = new ElementExtensionCollection();
    }
}
