/*
 * Hosts an ink board for a four-sided infrared blackboard and feeds it touch input from one of two
 * device paths: the FourSidesInfraredV2 path, driven by an MCUConnector, or a Galratia adapter for
 * the left or right board. The constructor sets up the board and starts the device. The input
 * source is created later, in UpdateWindowPosition, and registered with InkBoard.Controller. Touch
 * ids at or above TouchPointIDOffset get device-specific eraser sizing. The StartEnsure and
 * EndEnsure pairs force pen or eraser mode for a while; they share _lastMode and the two lock
 * flags.
 */
using System;
using System.Windows;
using Rennorex.Logging;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Features;
using Sytazo.Paint.Inks.HighPrecision.Erasing;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Inks.FourSidesInfraredBlackboard;
using Sytazo.Paint.Settings;
using Sytazo.Paint;
using BoardService.Blackboard;
using System.Windows.Input;
using Sytazo.Paint.FourSidesInfraredBlackboardSDK;
using Sytazo.Windows.Input;
using Sytazo.Paint.Features.Settings;

namespace BoardService.FourSidesInfraredBlackboard
{
    public class FourSidesInfraredBlackboardWindow : BlackboardWindow, IBoardWindow, IBlackboard
    {
        /// <summary>
        /// å¸¦ç§ç¹ç¹ ID çåç§»é
        /// </summary>
        public const int TouchPointIDOffset = 256;

        private readonly ILogger _logger;
        private readonly BlackboardDeviceType _deviceType;

        /// <summary>
        /// deviceType must be FourSidesInfraredV2 or a Galratia left or right type; _deviceAdapter
        /// is assigned only for the Galratia types.
        /// </summary>
        public FourSidesInfraredBlackboardWindow(string id, ILogger logger, BlackboardDeviceType deviceType, string type) : base(id)
        {
            _logger = logger;
            _deviceType = deviceType;
            Type = type;
            Title = "FourSidesInfraredBlackboardWindow";
            //å¿½ç¥ä»»ä½æ»å¨æä½ é²æ­¢è¯¯è§¦
            InkBoard.GetSettings<ManipulationGestureSettings>().IsEnabled = false;
            // Besides switching the setting off, the filter is removed from the board, so
            // manipulation gestures are not handled by it.
            BoardFilterProvider.RemoveFilter<ManipulationGestureFilter>(InkBoard);
            //å¿½ç¥éæ©å¨çç correct éé¡¹
            InkBoard.GetSettings<SelectionBoxBoardSetting>().EnableManipulation = false;
            InkBoard.GetSettings<InkBoardSettings>().InkColor = InkBoardSettings.DefaultWhiteColor;
            InkBoard.GetSettings<InkBoardSettings>().InkScale = 0.5;
            // For Galratia devices, InitBoardAndGetModeInputSource replaces this pen mode again.
            ModesProvider.SetCustomPenMode(new SoftPenMode());
            //å»æ¶è½¯ä»¶çç¨æ·è¾å¥ï¼ä½¿ç¨ Connector è¾å¥
            if (_deviceType == BlackboardDeviceType.FourSidesInfraredV2)
            {
                // This path sets the eraser-size rule and starts the MCU connector now. Its input
                // source is only created in UpdateWindowPosition, so Connector_Touch drops touches
                // that arrive before then.
                InitLegacyFourSidesInfrared();
            }
            else
            {
                if (_deviceType == BlackboardDeviceType.GalratiaBlackBoardLeft)
                {
                    _deviceAdapter = new GalratiaBlackBoard.GalratiaBlackBoardDeviceAdapter(true);
                }
                else if (_deviceType == BlackboardDeviceType.GalratiaBlackBoardRight)
                {
                    _deviceAdapter = new GalratiaBlackBoard.GalratiaBlackBoardDeviceAdapter(false);
                }
                // InitDevice finds the HID collection and builds the connector. The board-side
                // setup happens later, in InitBoardAndGetModeInputSource, which is called from
                // UpdateWindowPosition.
                _deviceAdapter.InitDevice();
            }
            SetValue(TouchCursor.IsTouchCursorVisibleProperty, TouchCursor.CursorMode.DefaultVisible);
        }

        /// <summary>
        /// Set in UpdateWindowPosition. It is null until then, and stays null when a Galratia
        /// adapter has no connector.
        /// </summary>
        IModeInputSource _inputDataSource;
        /// <summary>
        /// å½åçæ°æ®è¾å¥æº
        /// </summary>
        public IModeInputSource InputDataSource
        {
            get => _inputDataSource;
            set => _inputDataSource = value;
        }
        /// <summary>
        /// æ¯å¦éå®æ¨¡å¼ï¼ç¦æ­¢ä½¿ç¨æå¸æé«ç
        /// </summary>
        private bool _lockPenMode = false;
        /// <summary>
        /// æ¯å¦éå®æ¨¡å¼ï¼ç¦æ­¢ä½¿ç¨æå¸æé«ç
        /// </summary>
        private bool _lockEraserMode = false;

        /// <summary>
        /// ä¸æ¬¡æ¨¡å¼
        /// </summary>
        private Mode _lastMode;

        private readonly IBlackboardDeviceAdapter _deviceAdapter;

        /// <summary>
        /// The windowed argument is ignored: base is always called with false. An input source is
        /// created for the device type and registered with the controller only when HasSlideSize is
        /// false; otherwise only the position is updated.
        /// </summary>
        public override void UpdateWindowPosition(Point? point = null, Size? size = null, bool? windowed = false)
        {
            if (!HasSlideSize)
            {
                // åæ¥ä½ ç¨çæ¯å¼å¸¸ï¼æäºä¹ååï¼å¼å¸¸æ­£å¸¸ææé®é¢ã
                base.UpdateWindowPosition(point, size, false);
                if (_deviceType == BlackboardDeviceType.FourSidesInfraredV2)
                {
                    InputDataSource = InitLegacyFourSidesInfraredInputSource();
                }
                else
                {
                    InputDataSource = _deviceAdapter.InitBoardAndGetModeInputSource(this);
                }
                // A Galratia adapter returns null when it has no connector, and then nothing is
                // registered.
                if (InputDataSource != null)
                {
                    InkBoard.Controller.AddDataSource(InputDataSource);
                }
            }
            else
            {
                // ç¦»å¼æ¿å¹³é æ¿ï¼åè¾¹æåéå³äºï¼ç»§ç»­ææ¿å­å¨ä¸è§å±åä½å°±æ¯äºã
                base.UpdateWindowPosition(point, size, false);
            }
        }

        public override string Type { get; }

        Board IBlackboard.Board => InkBoard;

        internal BlackboardModesProvider ModesProvider => base.ModesProvider;

        public IDragElementModeOperation DragElementModeOperation => null;

        public bool LockMode => _lockPenMode || _lockEraserMode;

        /// <summary>
        /// Does nothing while either lock is held, so a pen lock blocks an eraser lock and the
        /// reverse. Otherwise the current mode is saved in _lastMode, which EndEnsureEraserMode
        /// restores.
        /// </summary>
        public void StartEnsureEraserMode()
        {
            if (LockMode)
            {
                return;
            }
            _lockEraserMode = true;
            _lastMode = InkBoard.Mode;
            InkBoard.Mode = ModesProvider.EraserMode;
        }

        /// <summary>
        /// Clears only the eraser lock and restores _lastMode when one was saved. _lastMode is not
        /// cleared afterwards, so another End call restores the same mode again.
        /// </summary>
        public void EndEnsureEraserMode()
        {
            _lockEraserMode = false;
            // å»ºè®®å¼ºå¶ç½®ä¸º EraseMode
            if (_lastMode != null)
            {
                InkBoard.Mode = _lastMode;
            }
        }

        public void StartEnsurePenMode()
        {
            if (LockMode)
            {
                return;
            }
            _lockPenMode = true;
            _lastMode = InkBoard.Mode;
            InkBoard.Mode = ModesProvider.PenMode;
        }

        /// <summary>
        /// Works like EndEnsureEraserMode but clears the pen lock; both methods share _lastMode.
        /// </summary>
        public void EndEnsurePenMode()
        {
            _lockPenMode = false;
            // å»ºè®®å¼ºå¶ç½®ä¸º EraseMode
            if (_lastMode != null)
            {
                InkBoard.Mode = _lastMode;
            }
        }

        private void InitLegacyFourSidesInfrared()
        {
            // The previous algorithm is kept so that ids below TouchPointIDOffset still get their
            // old eraser size.
            var originalGetEraserSizeAlgorithm = InkBoard.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm;
            InkBoard.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm =
                (args, mode) =>
                {
                    // For frame ids the size is a fixed fraction of the slide. For a 1920×1080
                    // slide, the width is 1920 × 0.03 = 57.6 and the height is 1080 × 0.14 / 840 ×
                    // 714 = 128.52.
                    if (args.Id >= TouchPointIDOffset)
                    {
                        // ä¸¥å®çæ¥è¯´ï¼è¿éåºè¯¥æ ¹æ® slide çå®½æ¯æ¥è®¡ç®ï¼ä½ç®åå½å¤§å®¶é½æ¯ 8800x4600 çæ¯ä¾ï¼æä»¥ä¸è½é¾ãã
                        return new Size(InkBoard.SlideSize.Width * 0.03, InkBoard.SlideSize.Height * 0.14 / 840 * 714);
                    }
                    else
                    {
                        // å¦å¤ä¸æ¹ï¼è¿éåºè¯¥æ ¹æ® Board ç DPI æ¥è®¡ç®ï¼
                        return originalGetEraserSizeAlgorithm(args, mode);
                    }
                };

            // Starts the MCU connector with MCUVersion.Ver4 and routes its Touch events to
            // Connector_Touch.
            var connector = new MCUConnector();
            connector.Start(MCUVersion.Ver4);
            connector.Touch += Connector_Touch;
        }

        /// <summary>
        /// Forwards a touch only when InputDataSource is a
        /// FourSidesInfraredBlackboardInputDataSource; while it is null or of another type, the
        /// touch is dropped.
        /// </summary>
        private void Connector_Touch(object sender, Sytazo.Paint.FourSidesInfraredBlackboardSDK.TouchEventArgs e)
        {
            (InputDataSource as FourSidesInfraredBlackboardInputDataSource)?.OnTouch(e);
        }

        /// <summary>
        /// The filter is added to the board before the input source that takes it is started, so
        /// the board and the source use the same BlackboardFilter instance.
        /// </summary>
        private IModeInputSource InitLegacyFourSidesInfraredInputSource()
        {
            // è¿ç§»å°è¾¹æ¡æåä»¶ï¼ç¨æ«æ é¨çåæ³å¤æ­æ¿æå¸ï¼è¿æ ·è½ç¸å¯¹å¯é ä¸å°ã
            var filter = new BlackboardFilter(this);
            BoardFilterProvider.AddFilter(InkBoard, filter);

            var inputSource = new FourSidesInfraredBlackboardInputDataSource(this, filter);
            inputSource.Start();
            return inputSource;
        }

        /// <summary>
        /// The explicit IBoardWindow members forward to the window's own Show, Hide and Close.
        /// </summary>
        void IBoardWindow.Show()
        {
            base.Show();
        }

        void IBoardWindow.Hide()
        {
            base.Hide();
        }

        void IBoardWindow.Close()
        {
            base.Close();
        }
    }
}
