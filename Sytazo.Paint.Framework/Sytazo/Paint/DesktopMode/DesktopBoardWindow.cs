/*
 * Hosts a board in a borderless transparent window and switches between writing and click-through
 * by changing the board's mode and background. Ink settings, undo, redo and page changes are
 * passed straight to the board.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Settings;

namespace Sytazo.Paint.DesktopMode
{
    /// <summary>
    /// 桌面批注：铺在桌面上的透明窗口和它的画板。选择模式下点击穿过窗口到达下面的程序，书写时窗口接收输入
    /// </summary>
    public class DesktopBoardWindow : Window
    {
        /// <summary>
        /// 几乎透明、但仍接收输入的背景
        /// </summary>
        private static readonly Brush NotHitThroughBrush = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));

        private readonly SoftPenMode _penMode = new SoftPenMode();

        public DesktopBoardWindow()
        {
            // WPF requires WindowStyle None for AllowsTransparency to be true.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            InkBoard = new Board();
            InkBoard.GoTo(0);
            _ = InkBoard.Controller;
            PaintInitializationManager.InitializeBoard(InkBoard);
            Content = InkBoard;
        }

        public Board InkBoard { get; }

        public void SetInkThickness(double thickness) => InkBoard.GetSettings<InkBoardSettings>().InkThickness = thickness;

        /// <summary>
        /// 墨迹颜色，如 "#FF0000" 或 "Red"
        /// </summary>
        public void SetInkColor(string color) =>
            InkBoard.GetSettings<InkBoardSettings>().InkColor = (Color)ColorConverter.ConvertFromString(color);

        /// <summary>
        /// 书写：画板接收输入
        /// </summary>
        public void GotoInk()
        {
            InkBoard.Mode = _penMode;
            // An alpha of 1 looks invisible, but unlike the fully transparent pixels of a
            // transparent window it still takes clicks.
            SetTransparentNotHitThrough();
        }

        /// <summary>
        /// 选择（穿透）：没有模式，点击穿过窗口
        /// </summary>
        public void GotoSelect()
        {
            InkBoard.Mode = null;
            // A null background is not hit-tested, so presses on empty areas go to the program
            // below.
            InkBoard.Background = null;
        }

        /// <summary>
        /// 窗口看起来仍透明，但接收输入
        /// </summary>
        public void SetTransparentNotHitThrough() => InkBoard.Background = NotHitThroughBrush;

        /// <summary>
        /// 把窗口放到 <paramref name="point"/>，大小设为 <paramref name="size"/>；为 null 的不变
        /// </summary>
        public virtual void UpdateWindowPosition(Point? point = null, Size? size = null)
        {
            // Position and size change independently; passing only a size keeps Left and Top.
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
        }

        /// <summary>
        /// Undoes one step on the board's own undo stack.
        /// </summary>
        public void Undo() => InkBoard.UndoRedoProvider.Undo();

        public void Redo() => InkBoard.UndoRedoProvider.Redo();

        public void ClearSlides() => InkBoard.ClearSlides();

        /// <summary>
        /// pageNum goes to Board.GoTo unchanged; the constructor also calls GoTo(0).
        /// </summary>
        public void GoToSlide(int pageNum) => InkBoard.GoTo(pageNum);
    }
}
