/*
 * Animates elements' Rotation and Transform toward targets over 200 ms, stepping on WPF's
 * per-frame CompositionTarget.Rendering. Get gives each board one animator, kept in a
 * ConditionalWeakTable so it does not keep the board alive. Animate stores the element's current
 * values as the start; each frame interpolates every entry linearly, drops finished ones and
 * unhooks Rendering when none are left.
 */
using Sytazo.Paint.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 让画板上的元素在一小段时间内平滑地转到目标旋转和变换，每个画板一个
    /// </summary>
    public class ElementTransformAnimator
    {
        private static readonly ConditionalWeakTable<Board, ElementTransformAnimator> Animators = new ConditionalWeakTable<Board, ElementTransformAnimator>();

        private static readonly TimeSpan Duration = TimeSpan.FromMilliseconds(200);

        private readonly Dictionary<Element, (double Rotation, Matrix Transform, double ToRotation, Matrix ToTransform, Stopwatch Watch)> _animations =
            new Dictionary<Element, (double, Matrix, double, Matrix, Stopwatch)>();

        public static ElementTransformAnimator Get(Board board) => Animators.GetValue(board, _ => new ElementTransformAnimator());

        /// <summary>
        /// 从元素现在的样子动画到 <paramref name="rotation"/> 和 <paramref name="transform"/>，取代它正在进行的动画
        /// </summary>
        public void Animate(Element element, double rotation, Matrix transform)
        {
            // Hooking only when the table goes from empty attaches the handler once per run of
            // animations.
            if (_animations.Count == 0) CompositionTarget.Rendering += OnRendering;
            // Overwriting an entry restarts from the element's present values, so retargeting
            // mid-way has no jump.
            _animations[element] = (element.Rotation, element.Transform, rotation, transform, Stopwatch.StartNew());
        }

        private void OnRendering(object? sender, EventArgs e)
        {
            // Loops over a copy because finished entries are removed inside the loop.
            foreach (var (element, animation) in new List<KeyValuePair<Element, (double, Matrix, double, Matrix, Stopwatch)>>(_animations))
            {
                var (fromRotation, from, toRotation, to, watch) = animation;
                // Clamped to 1; e.g. 50 ms gives 0.25, 260 ms gives 1.
                var progress = Math.Min(1, watch.Elapsed.TotalMilliseconds / Duration.TotalMilliseconds);
                element.Rotation = fromRotation + (toRotation - fromRotation) * progress;
                element.Transform = new Matrix(
                    Lerp(from.M11, to.M11), Lerp(from.M12, to.M12), Lerp(from.M21, to.M21),
                    Lerp(from.M22, to.M22), Lerp(from.OffsetX, to.OffsetX), Lerp(from.OffsetY, to.OffsetY));
                if (progress >= 1) _animations.Remove(element);

                double Lerp(double a, double b) => a + (b - a) * progress;
            }

            if (_animations.Count == 0) CompositionTarget.Rendering -= OnRendering;
        }
    }
}
