/*
 * Event data naming which elements a transform applies to and what kind of transform it is. Both
 * are set once in the constructor and have no setters, so every handler along the route sees the
 * same pair.
 */
using System.Collections.Generic;
using System.Windows;
using Sytazo.Paint.Features.Transformation;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 变换的事件参数
    /// </summary>
    public class TransformRoutedEventArgs : RoutedEventArgs
    {
        public TransformRoutedEventArgs(IReadOnlyList<Element> primaryElements, TransformBehavior primaryBehavior)
        {
            PrimaryElements = primaryElements;
            PrimaryBehavior = primaryBehavior;
        }

        /// <summary>
        /// 被变换的元素
        /// </summary>
        public IReadOnlyList<Element> PrimaryElements { get; }

        /// <summary>
        /// 变换的种类
        /// </summary>
        public TransformBehavior PrimaryBehavior { get; }
    }
}
