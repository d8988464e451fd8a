/*
 * Tells whether a transform behavior changes size: only Scale does, and Translate does not.
 */
namespace Sytazo.Paint.Features.Transformation
{
    public static class TransformBehaviorExtensions
    {
        /// <summary>
        /// 是否改变了元素的大小
        /// </summary>
        public static bool IsScaling(this TransformBehavior behavior) => behavior == TransformBehavior.Scale;
    }
}
