using System;

namespace Sytazo.Paint.Features.Transformation
{
    /// <summary>
    /// 元素允许的变换
    /// </summary>
    [Flags]
    public enum PermittedTransforms
    {
        /// <summary>
        /// 只能平移
        /// </summary>
        TranslateOnly = 1,
    }
}
