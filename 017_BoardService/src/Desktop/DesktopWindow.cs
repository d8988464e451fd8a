/*
 * Desktop board window that the service drives through IBoardWindow. SetConfig applies only the
 * settings a config object actually carries, SwitchMode maps the names pen, eraser and
 * transparency to board modes, and UpdateWindowPosition places and sizes the window. The
 * ink-recognition flag is state shared by SetConfig and SwitchMode, and it decides which pen mode
 * either one picks. The recognition mode and the eraser mode are created once with the window and
 * reused on every switch.
 */
using Sytazo.Paint.DesktopMode;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Settings;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Settings;
using Sytazo.Paint.Shell;
using Sytazo.Windows.Native.Win32;
using Sytazo.Windows.Shell;
using System;
using System.Windows;
using System.Windows.Media;
using User32 = Sytazo.Windows.Native.Win32.User32;

namespace BoardService.Desktop
{
    class DesktopWindow : DesktopBoardWindow, IBoardWindow
    {
        public Color TakeImageBackgroundColor { get; set; } = Colors.Black;

        private bool _useInkRecognization = false;
        private InkRecognizationMode _inkRecognizationMode = new InkRecognizationMode();
        private EraserModeWithTextElementErasing _eraserMode = new EraserModeWithTextElementErasing();

        public DesktopWindow(string id)
        {
            ID = id;
            InkBoard.ContentFitting = Sytazo.Paint.Framework.FittingMode.FitBoth;

            // EnsureHandle creates the native handle in the constructor, so Handle is valid before
            // the window is ever shown.
            Handle = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();
            // Each time the factory is invoked, eraser gestures get a new text-element-erasing
            // mode rather than the shared _eraserMode instance.
            InkBoard.GetSettings<EraserGestureSettings>().OnCreateEraserMode = () => new EraserModeWithTextElementErasing();
        }

        public string ID { get; }
        public string Type => "desktop";
        public IntPtr Handle { get; }

        /// <summary>
        /// Every field is optional, and a null field leaves the current setting untouched.
        /// </summary>
        public void SetConfig(ConfigObj config)
        {
            if (config.PenThickness != null)
            {
                SetInkThickness(config.PenThickness.Value);
            }
            if (config.PenColor != null)
            {
                SetInkColor(config.PenColor);
            }
            if (config.UseInkRecognization != null)
            {
                _useInkRecognization = config.UseInkRecognization.Value;
                // The new flag changes the live mode only while a pen mode is active; otherwise it
                // is kept for the next SwitchMode("pen").
                if (InkBoard.Mode is IPenMode)
                {
                    if (_useInkRecognization)
                    {
                        InkBoard.Mode = _inkRecognizationMode;
                    }
                    else
                    {
                        GotoInk();
                    }
                }
            }
            if (config.TopMost != null)
            {
                Topmost = config.TopMost.Value;
            }
            if (config.TakeImageBackgroundColor != null)
            {
                // Accepts any string ColorConverter understands, such as a named color or a
                // #AARRGGBB value; a string it cannot parse throws.
                TakeImageBackgroundColor = (Color)ColorConverter.ConvertFromString(config.TakeImageBackgroundColor);
            }
            if (config.NoActivate != null)
            {
                // Toggles WS_EX_NOACTIVATE by reading and rewriting the extended style, so the
                // other extended bits are kept: OR sets the flag, and AND with its complement
                // clears it.
                var hwnd = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();
                if (config.NoActivate != null && config.NoActivate.Value)
                {
                    const int noActivateExStyle = (int)(WindowStyles.WS_EX_NOACTIVATE);
                    User32.SetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE,
                        (IntPtr)((int)User32.GetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE) | noActivateExStyle));
                }
                else
                {
                    var mask = ~(int)WindowStyles.WS_EX_NOACTIVATE;
                    User32.SetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE,
                        (IntPtr)((int)User32.GetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE) & mask));
                }
            }
        }

        /// <summary>
        /// Returns false for any other name and leaves the board mode as it was.
        /// </summary>
        public bool SwitchMode(string mode)
        {
            if (mode == "pen")
            {
                if (_useInkRecognization)
                {
                    InkBoard.Mode = _inkRecognizationMode;
                    SetTransparentNotHitThrough();
                }
                else
                {
                    GotoInk();
                }

                return true;
            }
            else if (mode == "eraser")
            {
                InkBoard.Mode = _eraserMode;
                SetTransparentNotHitThrough();

                return true;
            }
            else if (mode == "transparency")
            {
                // Transparency maps to the base window's select mode.
                GotoSelect();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Overrides the base positioning with an empty body; the overload below that takes
        /// windowed does the actual work.
        /// </summary>
        public override void UpdateWindowPosition(Point? point = null, Size? size = null)
        {
        }

        /// <summary>
        /// Makes sure the slide size is taken only once, on the first call to UpdateWindowPosition.
        /// </summary>
        private bool HasSlideSize { get; set; }
        /// <summary>
        /// 设置渲染区域
        /// </summary>
        /// <param name="windowed">当为 true 时，不会全屏</param>
        public void UpdateWindowPosition(Point? point = null, Size? size = null, bool? windowed = false)
        {
            // Full screen is ended first so that the new Left, Top, Width and Height apply to a
            // normal window. It is then restored unless windowed is true, and null counts as not
            // windowed.
            FullScreenHelper.EndFullScreen(this);

            if (point != null)
            {
                Left = point.Value.X;
                Top = point.Value.Y;
            }

            if (size != null)
            {
                Width = size.Value.Width;
                Height = size.Value.Height;
            }

            if (windowed != true)
            {
                FullScreenHelper.StartFullScreen(this);
            }
            if (!HasSlideSize)
            {
                // Uses Width and Height as they stand after the full-screen step; later calls
                // never change the slide size.
                InkBoard.SlideSize = new Size(Width, Height);
                HasSlideSize = true;
            }
        }

        #region  IBoardWindow
        /// <summary>
        /// The explicit IBoardWindow members forward to the base window methods of the same name.
        /// </summary>
        Board IBoardWindow.InkBoard => InkBoard;

        void IBoardWindow.Show()
        {
            Show();
        }

        void IBoardWindow.Hide()
        {
            Hide();
        }

        void IBoardWindow.Close()
        {
            Close();
        }

        void IBoardWindow.Undo()
        {
            Undo();
        }

        void IBoardWindow.Redo()
        {
            Redo();
        }

        void IBoardWindow.ClearSlides()
        {
            ClearSlides();
        }

        void IBoardWindow.GoToSlide(int pageNum)
        {
            GoToSlide(pageNum);
        }
        #endregion
    }
}
