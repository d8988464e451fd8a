/*
 * Limits photo zoom to the 1–5 range with fixed steps and builds transforms that keep a scaled
 * element within bounds relative to the slide. On each axis, CalculateMatrixInLimits either
 * centres an element that is no larger than the slide, or clamps the requested translation so that
 * a larger element is kept from exposing a gap at either edge. The step helpers move one notch up
 * or down the step table, treating any value within 0.25 of a step as that step.
 */
using Sytazo.Paint.Framework;
using System;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    internal static class PhotoShowsBoardLimits
    {
        public const double PhotoMinScaleRatio = 1; //图片最小缩放比例
        public const double PhotoMaxScaleRatio = 5; //图片最大缩放比例
        /// <summary> 照片缩放的步长 </summary>
        public static readonly double[] PhotoScaleRatioStep = { PhotoMinScaleRatio, 2, 3, 4, PhotoMaxScaleRatio };


        public static Matrix CalculateMatrixInLimits(Slide slide, Element element, double scale, double originX, double originY, double translationX, double translationY)
        {
            var originDeltaMatrix = Matrix.Identity;
            originDeltaMatrix.ScaleAt(scale, scale, originX, originY);
            // This is the transform the element would get after the scale alone; the bounds below
            // are measured under it.
            var latestMatrixAfterScaleIntransform = element.Transform * originDeltaMatrix;

            var elementBounds = PhotoShowsBoardExtensions.GetElementRotatedBounds(element);
            // Rect.Transform yields the axis-aligned box of the transformed rect, in slide
            // coordinates.
            elementBounds.Transform(latestMatrixAfterScaleIntransform);
            var elementTarBounds = elementBounds.TopLeft;
            var slideWidth = slide.Width;
            double newDeltaTranslationX;
            if (elementBounds.Width > slideWidth)
            {
                var l = elementTarBounds.X;
                if (l > 0)
                {
                    // With a gap on the left (l > 0), the result lies in [slideWidth − l − width,
                    // −l]. For slide 1000, width 1500 and l = 100, it is in [−600, −100], so a
                    // zero request moves the left edge to 0.
                    newDeltaTranslationX = Math.Max(Math.Min(translationX, -l), slideWidth - l - elementBounds.Width);
                }
                else
                {
                    var maxLeft = -l;
                    // This works out to −(slideWidth − l − width) before negation, the furthest
                    // leftward move that keeps the right edge at or beyond the slide edge. For l =
                    // −200 and width 1500 on 1000: maxLeft 200, maxRight −300.
                    var maxRight = elementBounds.Width - -elementTarBounds.X - slide.Width;
                    maxRight *= -1;
                    if (translationX > 0)
                    {
                        newDeltaTranslationX = Math.Min(translationX, maxLeft);
                    }
                    else
                    {
                        newDeltaTranslationX = Math.Max(translationX, maxRight);
                    }
                }
            }
            else
            {
                // Narrower than the slide: the requested translation is ignored and the element is
                // centred. For slide 1000, width 800 and l = 50: 100 − 50 = 50, putting the left
                // edge at 100.
                newDeltaTranslationX = (slideWidth - elementBounds.Width) / 2 - elementTarBounds.X;
            }

            var slideHeight = slide.Height;
            double newDeltaTranslationY;
            if (elementBounds.Height > slideHeight)
            {
                var t = elementTarBounds.Y;
                if (t > 0)
                {
                    newDeltaTranslationY = Math.Max(Math.Min(translationY, -t), slideHeight - t - elementBounds.Height);
                }
                else
                {
                    var maxUp = -t;
                    var maxBottom = elementBounds.Height - -elementTarBounds.Y - slide.Height;
                    maxBottom *= -1;
                    if (translationY > 0)
                    {
                        newDeltaTranslationY = Math.Min(translationY, maxUp);
                    }
                    else
                    {
                        newDeltaTranslationY = Math.Max(translationY, maxBottom);
                    }
                }
            }
            else
            {
                newDeltaTranslationY = (slideHeight - elementBounds.Height) / 2 - elementTarBounds.Y;
            }
            // The translation is appended after the scale, so it is in post-scale slide
            // coordinates.
            originDeltaMatrix.Translate(newDeltaTranslationX, newDeltaTranslationY);
            return originDeltaMatrix;
        }

        /// <summary>
        /// 根据 <see cref="PhotoScaleRatioStep"/> 给出的档位，返回比给定倍数小一档的倍数。
        /// 给定倍数与某一档位相差不超过 0.25 时，视为处于该档位，返回更小一档的倍数；没有更小的档位时返回最小档位。
        /// </summary>
        public static double GetSmallerPhotoScale(double scale)
        {
            // Example: 3.1 checks 5, 4 and 3, none below 2.85, then returns 2. A scale of 1.2
            // finds nothing below 0.95 and falls back to 1.
            for (var i = PhotoScaleRatioStep.Length - 1; i >= 0; i--)
            {
                var step = PhotoScaleRatioStep[i];
                if (step < scale - 0.25)
                {
                    return step;
                }
            }
            return PhotoScaleRatioStep[0];
        }

        /// <summary>
        /// 根据 <see cref="PhotoScaleRatioStep"/> 给出的档位，返回比给定倍数大一档的倍数。
        /// 给定倍数与某一档位相差不超过 0.25 时，视为处于该档位，返回更大一档的倍数；没有更大的档位时返回最大档位。
        /// </summary>
        public static double GetLargerPhotoScale(double scale)
        {
            // Example: 3.1 returns 4, the first step above 3.35. A scale of 4.9 finds nothing
            // above 5.15 and returns 5.
            for (var i = 0; i < PhotoScaleRatioStep.Length; i++)
            {
                var step = PhotoScaleRatioStep[i];
                if (step > scale + 0.25)
                {
                    return step;
                }
            }
            return PhotoScaleRatioStep[^1];
        }
    }
}
