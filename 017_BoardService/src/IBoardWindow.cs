/*
 * Defines what a board window must expose: its handle, ink board, identity and window operations.
 * Default methods build on these members. UpdatePosition converts device pixels through the
 * window's HwndSource and passes the result to UpdateWindowPosition. ClearInks, Undo and Redo go
 * through the board's undo/redo provider. TakeImage exports slides as PNG files, and UpdateCursor
 * acts only when the implementer is a WPF Window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Shell;

namespace BoardService {
    interface IBoardWindow {

        string ID { get; }

        string Type { get; }

        IntPtr Handle { get; }

        Board InkBoard { get; }

        Color TakeImageBackgroundColor { get; }

        void SetConfig(ConfigObj config);

        void UpdateWindowPosition(Point? point = null, Size? size = null, bool? windowed = false);

        void Show();

        void Hide();

        void Close();

        bool SwitchMode(string mode);

        void ClearSlides();

        void GoToSlide(int pageNum);

        /// <summary>
        /// Each coordinate pair is applied only when both of its values are given. At 150% scaling,
        /// device point (300, 150) becomes (200, 100) in device-independent units.
        /// </summary>
        void UpdatePosition(int? x, int? y, int? width, int? height, bool? windowed) {
            var source = HwndSource.FromHwnd(Handle);
            if (source is null) {
                Debug.WriteLine($"{source} is null from {Handle}");
                // Conversion needs the HwndSource behind Handle, so it fails when the handle has
                // none.
                throw new Exception($"HwndSource is null from {Handle}");
            }
            var matrix = source.CompositionTarget.TransformFromDevice;
            Point? point = null;
            Size? size = null;

            if (x is int _x && y is int _y) {
                point = matrix.Transform(new Point(_x, _y));
            }

            if (width is int w && height is int h) {
                // Width and height go through the same matrix as a point, so they get the same
                // scale as the position.
                var dp = matrix.Transform(new Point(w, h));
                size = new Size(dp.X, dp.Y);
            }

            // A true windowed flag alone still triggers a call, with null point and size.
            if (point != null || size != null || windowed.GetValueOrDefault()) {
                UpdateWindowPosition(point, size, windowed);
            }
        }

        public void ClearInks() {
            var elements = InkBoard.CurrentSlide.Elements.Where(x => x is Ink || x is TextBlockElement);
            if (elements.Any()) {
                // Recording the removal on the undo stack lets Undo put the ink and text elements
                // back.
                InkBoard.UndoRedoProvider.Insert(new RemoveElementsOperation(InkBoard.CurrentSlide, elements));
                InkBoard.CurrentSlide.Remove(elements);
            }
        }

        public void Undo() {
            InkBoard.UndoRedoProvider.Undo(count: 1);
        }

        public void Redo() {
            InkBoard.UndoRedoProvider.Redo(count: 1);
        }

        public void TakeImage(string path, string pages) {
            var slides = InkBoard.Slides;
            var indices = Enumerable.Range(0, slides.Count);
            if (!string.IsNullOrEmpty(pages)) {
                // The pages string holds comma-separated zero-based slide indices. For example,
                // "0,2" writes 0.png and 2.png. A non-numeric entry makes int.Parse throw.
                indices = pages.Split(',').Select(int.Parse);
            }
            foreach (var index in indices) {
                slides[index].TakeSlide(Path.Combine(path, $"{index}.png"), InkBoard.SlideSize, color: TakeImageBackgroundColor);
            }
        }

        public void UpdateCursor(string filePath) {
            if (this is Window window) {
                // A null or empty path clears the window's own cursor.
                if (string.IsNullOrEmpty(filePath)) {
                    window.Cursor = null;
                    return;
                }
                window.Cursor = new Cursor(filePath, true);
            }
        }
    }
}
