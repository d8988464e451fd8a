/*
 * Static breakpoint values for adaptive styles: window widths and sizes, plus an
 * IAdaptiveResourceInfo2 object that applies a breakpoint to an AdaptiveCondition. WidthList holds
 * three of the widths in ascending order. AssignAdaptiveValue writes a width into MinWindowWidth
 * or a size into MinWindowSize.
 */
using System.Collections.Generic;
using System.Windows;
using Sytazo.Windows;

namespace Sytazo.GurnetUI.EasiNote
{
    public static class AdaptiveValues
    {
        public const double XgaWidth = 0;
        public const double WxgaWidth = 1100;
        public const double HdWidth = 0;
        public const double FhdWidth = 1500;
        public const double UhdWidth = 3000;

        public static readonly Size Xga = new Size(XgaWidth, 0);

        public static readonly Size Wxga = new Size(WxgaWidth, 618);

        public static readonly Size Hd = new Size(HdWidth, 0);

        public static readonly Size Fhd = new Size(FhdWidth, 840);

        public static readonly Size Uhd = new Size(UhdWidth, 1680);
        
        /// <summary>
        /// Holds only the Xga, Fhd and Uhd widths, ascending (0, 1500, 3000); Wxga and Hd are not
        /// listed.
        /// </summary>
        public static readonly double[] WidthList = new[]
        {
            XgaWidth, FhdWidth, UhdWidth
        };

        public static readonly IAdaptiveResourceInfo ResourceFormats = new AdaptiveResourceFormatObject();

        /// <summary>
        /// Its two overloads let a breakpoint be either a plain width or a full Size.
        /// </summary>
        private class AdaptiveResourceFormatObject : IAdaptiveResourceInfo2
        {
            Dictionary<double, string> IAdaptiveResourceInfo.AdaptiveResourceFormats
            {
                get;
            }
            Dictionary<Size, string> IAdaptiveResourceInfo2.AdaptiveResourceFormats2
            {
                get;
            }

            public void AssignAdaptiveValue(AdaptiveCondition condition, double value)
            {
                // A breakpoint of 1500, for example, sets MinWindowWidth to 1500 and leaves the
                // condition's size untouched.
                condition.MinWindowWidth = value;
            }

            public void AssignAdaptiveValue(AdaptiveCondition condition, Size value)
            {
                // Fhd, for example, sets MinWindowSize to 1500 by 840.
                condition.MinWindowSize = value;
            }
        }
    }
}
