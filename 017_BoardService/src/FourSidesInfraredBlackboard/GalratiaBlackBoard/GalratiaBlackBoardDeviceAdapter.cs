/*
 * Prepares an ink board for a Galratia blackboard and returns the connector's input source.
 * InitBoardAndGetModeInputSource removes the eraser gesture filter and swaps the pen and eraser
 * modes for mix-mode wrappers. It also replaces two EraserGestureSettings callbacks, eraser size
 * and eraser detection. Both callbacks hand ids below TouchPointIDOffset to the board's previous
 * callback and use the stylus point's Width and Height for higher ids. InitDevice must run first,
 * because it creates the connector this method uses.
 */
using BoardService.Blackboard;
using Sytazo.Windows;
using System.Linq;
using Microsoft.Win32.SafeHandles;
using Sytazo.Mcu.MCBoard;
using Sytazo.Mcu;
using Sytazo.Reflection;
using Sytazo.Paint;
using Sytazo.Paint.Inks.FourSidesInfraredBlackboard;
using Sytazo.Paint.Inks;
using Sytazo.Paint.EraserMixModeExtension;
using Sytazo.Paint.Inks.HighPrecision.Erasing;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;
using System.Windows;
using System.Windows.Input;
using Sytazo.Paint.BlackboardSoftPenExtension;
using Sytazo.Paint.Features;

namespace BoardService.FourSidesInfraredBlackboard.GalratiaBlackBoard
{
    public partial class GalratiaBlackBoardDeviceAdapter : IBlackboardDeviceAdapter
    {
        public GalratiaBlackBoardDeviceAdapter(bool leftOrRight)
        {
            _leftOrRight = leftOrRight;
        }

        public IModeInputSource InitBoardAndGetModeInputSource(FourSidesInfraredBlackboardWindow blackboard)
        {
            BoardFilterProvider.RemoveFilter<EraserGestureFilter>(blackboard.InkBoard);
            var board = blackboard.InkBoard;
            blackboard.ModesProvider.SetCustomPenMode(new FourSidesInfraredBlackboardMixMode(new SoftPenInputFromBoardWritingModeForMixMode()));
            blackboard.ModesProvider.SetCustomEraserMode(new FourSidesInfraredBlackboardMixMode(new EraserMode()));
            new Generation6OrCompatibleDeviceEraserSizeBoardInitializer().Initialize(board);

            // éç½® EraserGestureSettings ä¸­çåéå¤§å°è®¡ç®éæ³ï¼ä»¥åéç½®å¤å®æ¯å¦ä¸ºæå¸æé«çéæ³
            var primaryScreenGetEraserSizeAlgorithm = board.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm;
            board.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm = (arg, mode) =>
            {
                if (arg.Id < FourSidesInfraredBlackboardWindow.TouchPointIDOffset)
                {
                    // ç¹ ID å°äº TouchPointIDOffset çæ¶åï¼âèä¸æ¯å¸¦ç§ç¹ç¹ï¼ä½¿ç¨å¤§å±çåéå¤§å°è®¡ç®éæ³
                    return primaryScreenGetEraserSizeAlgorithm(arg, mode);
                }

                // Only the first stylus point is read; First throws if the args carry none.
                var stylisPoint = arg.GetStylusPoints().First();

                if (stylisPoint.HasProperty(StylusPointProperties.Width) && stylisPoint.HasProperty(StylusPointProperties.Height))
                {
                    var widthPropertyInfo = stylisPoint.Description.GetPropertyInfo(StylusPointProperties.Width);
                    // The raw Width is mapped to board units as value × ActualWidth / property
                    // maximum / ContentScaleX. For example, 617 with a maximum of 12340 on a
                    // 1920-wide board at scale 1 gives 96; a Height of 355 out of 7100 on a
                    // 1080-high board gives 54.
                    var width = stylisPoint.GetPropertyValue(StylusPointProperties.Width) * board.ActualWidth / widthPropertyInfo.Maximum / board.ContentScaleX;

                    var heightPropertyInfo = stylisPoint.Description.GetPropertyInfo(StylusPointProperties.Height);
                    var height = stylisPoint.GetPropertyValue(StylusPointProperties.Height) * board.ActualHeight / heightPropertyInfo.Maximum / board.ContentScaleY;

                    var calculatedWidth = width;
                    var calculatedHeight = height;
                    // Forces a 1 : 1.5 width-to-height shape by enlarging the smaller side. With
                    // 96 and 54, 54 < 144, so the height becomes 144. With 40 and 90, the width
                    // becomes 60.
                    if (calculatedHeight < calculatedWidth * 1.5)
                    {
                        calculatedHeight = calculatedWidth * 1.5;
                    }
                    else
                    {
                        calculatedWidth = calculatedHeight / 1.5;
                    }

                    var eraserThresholdSize = new Size(
                        EraserSettings.DefaultEraserSize.Width / board.ContentScaleX,
                        EraserSettings.DefaultEraserSize.Height / board.ContentScaleY);
                    // Below the default eraser width divided by the content scale, the threshold
                    // size is returned instead, so the returned width is never below that
                    // threshold.
                    if (calculatedWidth < eraserThresholdSize.Width)
                    {
                        return eraserThresholdSize;
                    }
                    else
                    {
                        return new Size(calculatedWidth, calculatedHeight);
                    }
                }

                // Points without Width and Height get DefaultEraserSize as it is, without the
                // content-scale division used above.
                return EraserSettings.DefaultEraserSize;
            };
            // éç½® EraserGestureSettings ä¸­çæ¯å¦æ¯æå¸æé«ççéæ³
            var primaryScreenOnIsEraserGestureByInputArgs = board.GetSettings<EraserGestureSettings>().OnIsEraserGestureByInputArgs;
            board.GetSettings<EraserGestureSettings>().OnIsEraserGestureByInputArgs = (arg, slide) =>
            {
                if (arg.Id < FourSidesInfraredBlackboardWindow.TouchPointIDOffset)
                {
                    // ç¹ ID å°äº TouchPointIDOffset çæ¶åï¼âèä¸æ¯å¸¦ç§ç¹ç¹ï¼ä½¿ç¨å¤§å±çåéå¤§å°è®¡ç®éæ³
                    return primaryScreenOnIsEraserGestureByInputArgs(arg, slide);
                }

                var stylisPoint = arg.GetStylusPoints().First();

                if (stylisPoint.HasProperty(StylusPointProperties.Width) && stylisPoint.HasProperty(StylusPointProperties.Height))
                {
                    int width = stylisPoint.GetPropertyValue(StylusPointProperties.Width);
                    int height = stylisPoint.GetPropertyValue(StylusPointProperties.Height);
                    // Raw, unscaled values are compared and both must exceed 400, so 401×401
                    // counts as an eraser while 400×500 does not.
                    if (width > 400 && height > 400)
                    {
                        return true;
                    }
                }
                return false;
            };
            // _deviceConnector is created by InitDevice. If it is null, nothing is updated and
            // null is returned, so the window registers no input source.
            _deviceConnector?.UpdateBlackBoard(blackboard);
            return _deviceConnector?.ModeInputSource;
        }
    }
}
