/*
 * Two board initializers that replace the eraser-size callback in EraserGestureSettings. Both rely
 * on ContactSize, which converts the first stylus point's reported width and height into slide
 * units. The Generation6 variant raises each side to at least the default eraser size divided by
 * the content scale. The high-precision variant uses the contact as it is and falls back to the
 * unscaled default when no contact is reported.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;

namespace Sytazo.Paint.Inks.HighPrecision.Erasing
{
    /// <summary>
    /// 第六代及兼容触摸框：橡皮取触摸的接触面大小，至少是默认橡皮的大小
    /// </summary>
    public class Generation6OrCompatibleDeviceEraserSizeBoardInitializer : IPaintBoardInitializer
    {
        public void Initialize(Board board)
        {
            board.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm = (args, _) =>
            {
                // The default is divided by the content scale so the eraser keeps its on-screen
                // size. Example: a default width of 40 at scale 2 gives a minimum of 20 slide
                // units.
                var minimum = new Size(EraserSettings.DefaultEraserSize.Width / board.ContentScaleX,
                    EraserSettings.DefaultEraserSize.Height / board.ContentScaleY);
                var contact = ContactSize.Get(board, args) ?? minimum;
                return new Size(Math.Max(contact.Width, minimum.Width), Math.Max(contact.Height, minimum.Height));
            };
        }
    }

    /// <summary>
    /// 高精度触摸框：橡皮就是触摸的接触面大小，设备不报告接触面时是默认橡皮的大小
    /// </summary>
    public class HighPrecisionEraserSizeBoardInitializer : IPaintBoardInitializer
    {
        public void Initialize(Board board)
        {
            board.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm = (args, _) =>
                ContactSize.Get(board, args) ?? EraserSettings.DefaultEraserSize;
        }
    }

    internal static class ContactSize
    {
        /// <summary>
        /// 输入第一个点的接触面在页面上的大小：设备值按量程换算到画板大小，再除以内容的缩放；设备不报告接触面时为 null
        /// </summary>
        public static Size? Get(Board board, ModeInputEventArgs args)
        {
            var point = args.GetStylusPoints().First();
            if (!point.HasProperty(StylusPointProperties.Width) || !point.HasProperty(StylusPointProperties.Height)) return null;
            var width = point.Description.GetPropertyInfo(StylusPointProperties.Width);
            var height = point.Description.GetPropertyInfo(StylusPointProperties.Height);
            // A non-positive maximum would make the scaling meaningless, so it is treated as no
            // contact.
            if (width.Maximum <= 0 || height.Maximum <= 0) return null;
            // Example: a value of 6553 out of 65535 on a 1000-wide board at scale 1 gives about
            // 100.
            return new Size(
                point.GetPropertyValue(StylusPointProperties.Width) * board.ActualWidth / width.Maximum / board.ContentScaleX,
                point.GetPropertyValue(StylusPointProperties.Height) * board.ActualHeight / height.Maximum / board.ContentScaleY);
        }
    }
}
