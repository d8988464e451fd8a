/*
 * Callback pair through which an element is told, with the event arguments, that a transform has
 * begun or has ended.
 */
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Features.Transformation
{
    /// <summary>
    /// 需要知道页面上的变换开始和完成的元素，页面上任一元素被变换时都会调用
    /// </summary>
    public interface ITransformSensitive
    {
        void TransformStarted(TransformRoutedEventArgs args);

        void TransformCompleted(TransformRoutedEventArgs args);
    }
}
