/*
 * A borderless WPF window, hidden from the taskbar with a black background, hosts one ink Board
 * and exposes it through IBoardWindow. The constructor builds and initializes the board before any
 * other call. It also forces the native handle to exist, so the extended-style change in SetConfig
 * works even before the window is shown. SetConfig, SwitchMode and UpdateWindowPosition can be
 * called in any order. The board's page size is taken from the first UpdateWindowPosition call,
 * and this class never resets it. The pen and eraser modes come from the shared ModesProvider.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;
using Sytazo.Windows.Native.Win32;
using Sytazo.Windows.Shell;

namespace BoardService.Blackboard
{
    /// <summary>
    /// 黑板窗口：全屏（或窗口化）显示一块黑板，笔和橡皮由 <see cref="ModesProvider"/> 提供；
    /// 创建时没有模式，由 switchmode 选择
    /// </summary>
    public class BlackboardWindow : Window, IBoardWindow
    {
        public BlackboardWindow(string id)
        {
            ID = id;
            Title = "BlackboardWindow";
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Background = Brushes.Black;
            // The board is transparent so that the window's Background shows through, whether it
            // is the default black or a colour or image set by SetConfig.
            InkBoard = new Board { ContentFitting = FittingMode.FitBoth, Background = Brushes.Transparent };
            InkBoard.GoTo(0);
            // The Controller value is read and discarded only for its getter's side effect, and
            // this happens before InitializeBoard runs.
            _ = InkBoard.Controller;
            PaintInitializationManager.InitializeBoard(InkBoard);
            Content = InkBoard;
            // 句柄立即创建，显示之前 Handle 就可用
            Handle = new WindowInteropHelper(this).EnsureHandle();
        }

        public string ID { get; }

        public virtual string Type => "blackboard";

        public IntPtr Handle { get; }

        public Board InkBoard { get; }

        /// <summary>
        /// Stays black unless SetConfig supplies TakeImageBackgroundColor.
        /// </summary>
        public Color TakeImageBackgroundColor { get; private set; } = Colors.Black;

        /// <summary>
        /// 页面大小已按第一次设定的窗口大小确定
        /// </summary>
        protected bool HasSlideSize { get; private set; }

        private protected BlackboardModesProvider ModesProvider { get; } = new BlackboardModesProvider();

        /// <summary>
        /// 应用配置中不为 null 的项
        /// </summary>
        public void SetConfig(ConfigObj config)
        {
            // The settings object is fetched once, so both pen changes below go to the same
            // instance.
            var inkSettings = InkBoard.GetSettings<InkBoardSettings>();
            if (config.PenThickness != null)
            {
                inkSettings.InkThickness = config.PenThickness.Value;
            }
            if (config.PenColor != null)
            {
                // ColorConverter accepts names such as "Red" or hex such as "#FF0000". An
                // unparsable string throws, and the items after it are not applied, although
                // earlier ones already are.
                inkSettings.InkColor = (Color)ColorConverter.ConvertFromString(config.PenColor);
            }
            if (config.Background != null)
            {
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Background));
            }
            // This runs after the Background colour, so when both are given the image wins. A
            // relative path is resolved against the current directory.
            if (config.BackgroundImage != null)
            {
                Background = new ImageBrush(new BitmapImage(new Uri(Path.GetFullPath(config.BackgroundImage)))) { Stretch = Stretch.UniformToFill };
            }
            if (config.UseInkRecognization != null)
            {
                ModesProvider.UseInkRecognization = config.UseInkRecognization.Value;
                // The pen mode is re-assigned only while a pen is active, so the new recognition
                // setting reaches it at once. An eraser mode, or no mode, is left as it is.
                if (InkBoard.Mode is IPenMode)
                {
                    InkBoard.Mode = ModesProvider.PenMode;
                }
            }
            if (config.TopMost != null)
            {
                Topmost = config.TopMost.Value;
            }
            if (config.TakeImageBackgroundColor != null)
            {
                TakeImageBackgroundColor = (Color)ColorConverter.ConvertFromString(config.TakeImageBackgroundColor);
            }
            if (config.NoActivate != null)
            {
                // WS_EX_NOACTIVATE：点击不激活窗口，下面的程序保留焦点
                var style = (int)User32.GetWindowLongPtr(Handle, GetWindowLongFields.GWL_EXSTYLE);
                // Only the WS_EX_NOACTIVATE bit is set or cleared; every other extended style bit
                // keeps its value.
                style = config.NoActivate.Value ? style | (int)WindowStyles.WS_EX_NOACTIVATE : style & ~(int)WindowStyles.WS_EX_NOACTIVATE;
                User32.SetWindowLongPtr(Handle, GetWindowLongFields.GWL_EXSTYLE, (IntPtr)style);
            }
        }

        /// <summary>
        /// "pen" 笔，"eraser" 橡皮；其它模式不支持，返回 false
        /// </summary>
        public bool SwitchMode(string mode)
        {
            // Matching is exact and case-sensitive. "Pen" or "" returns false and leaves the
            // current mode in place.
            switch (mode)
            {
                case "pen":
                    InkBoard.Mode = ModesProvider.PenMode;
                    return true;
                case "eraser":
                    InkBoard.Mode = ModesProvider.EraserMode;
                    return true;
                default:
                    return false;
            }
        }

        public void ClearSlides() => InkBoard.ClearSlides();

        public void GoToSlide(int pageNum) => InkBoard.GoTo(pageNum);

        /// <summary>
        /// 设置窗口位置和大小；<paramref name="windowed"/> 不为 true 时全屏。页面大小取第一次设定后的窗口大小
        /// </summary>
        public virtual void UpdateWindowPosition(Point? point = null, Size? size = null, bool? windowed = false)
        {
            // Full screen is ended first so that the new Left, Top, Width and Height apply to a
            // normal window before full screen is entered again.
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
            // Both null and false mean full screen, so the default argument gives full screen;
            // only true stays windowed.
            if (windowed != true)
            {
                FullScreenHelper.StartFullScreen(this);
            }
            // The page size is read after the optional move, resize and full-screen steps. Later
            // calls change the window but not the page size.
            if (!HasSlideSize)
            {
                InkBoard.SlideSize = new Size(Width, Height);
                HasSlideSize = true;
            }
        }
    }
}
