/*
 * Hands out a fill brush picked at random from a fixed palette of ten solid colors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    public static class SkinInfo
    {
        /// <summary>
        /// These brush instances are shared, so every caller that gets a given index holds the same
        /// object.
        /// </summary>
        private static readonly List<Brush> roundStyles = new List<Brush>()
        {
                new SolidColorBrush(Color.FromRgb(26, 92, 179)),
                new SolidColorBrush(Color.FromRgb(231, 25, 114)),
                new SolidColorBrush(Color.FromRgb(29, 155, 126)),
                new SolidColorBrush(Color.FromRgb(0, 0, 0)),
                new SolidColorBrush(Color.FromRgb(161, 78, 156)),
                new SolidColorBrush(Color.FromRgb(240, 79, 80)),
                new SolidColorBrush(Color.FromRgb(125, 128, 189)),
                new SolidColorBrush(Color.FromRgb(26, 170, 97)),
                new SolidColorBrush(Color.FromRgb(249, 156, 70)),
                new SolidColorBrush(Color.FromRgb(67, 80, 159)),
        };

        public static Brush GetFill()
        {
            // The seed is the current millisecond (0 to 999), so calls within the same millisecond
            // get the same color.
            var rand = new Random(DateTime.Now.Millisecond);
            // The upper bound is exclusive, giving an index from 0 to 9.
            var index = rand.Next(0, roundStyles.Count);
            return roundStyles[index];
        }
    }
}
