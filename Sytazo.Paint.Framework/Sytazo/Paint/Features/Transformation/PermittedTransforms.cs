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

        /// <summary>
        /// 平移
        /// </summary>
        Move = TranslateOnly,

        /// <summary>
        /// 移动旋转中心
        /// </summary>
        AnchorMove = 2,

        /// <summary>
        /// 绕旋转中心旋转
        /// </summary>
        AnchorRotate = 4,

        /// <summary>
        /// 自由旋转
        /// </summary>
        Rotate = 8,

        /// <summary>
        /// 全部变换，包括缩放
        /// </summary>
        All = ~0,
    }
}
