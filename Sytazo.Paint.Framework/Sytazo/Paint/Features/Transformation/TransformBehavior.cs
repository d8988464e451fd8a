namespace Sytazo.Paint.Features.Transformation
{
    /// <summary>
    /// 变换的种类
    /// </summary>
    public enum TransformBehavior
    {
        /// <summary>
        /// 平移
        /// </summary>
        Translate,

        /// <summary>
        /// 缩放
        /// </summary>
        Scale,
    }
}
