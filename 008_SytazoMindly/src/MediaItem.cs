/*
 * A small clickable badge for a media attachment: it paints a 30×30 filled circle at Origion with
 * a half-size image square centred on it, and any mouse press on it raises OpenMediaEvent.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    public partial class MediaItem : FrameworkElement
    {
        public string Path { get; set; }
        /// <summary>
        /// Setting Origion repaints; setting Fill does not, so a new fill appears only on the next
        /// render.
        /// </summary>
        public Point Origion { get => origion; set { this.origion = value; InvalidateVisual(); } }
        Point origion;
        public Brush Fill { get => fill; set => fill = value; }
        Brush fill;

        readonly Brush imageBrush;
        public Paint.Framework.Element MediaElement { get; set; }

        public static readonly Size DefaultSize = new Size(30, 30);

        public event EventHandler OpenMediaEvent;

        /// <summary>
        /// 实例化图片项
        /// </summary>
        /// <param name="element"></param>
        /// <param name="path"></param>
        /// <param name="fill"></param>
        public MediaItem(Paint.Framework.Element element, string path, Brush fill)
        {
            Path = path;
            MediaElement = element;
            Cursor = Cursors.Hand;
            Fill = fill;
            // Built once here; later changes to Path do not rebuild it.
            imageBrush = GetImageBrush(path);

            //事件设置
            PreviewMouseDown += (s, e) =>
            {
                // Marking the preview press handled means ordinary MouseDown handlers along the
                // route do not run.
                e.Handled = true;
                DisplayMedia();
            };
        }

        public void DisplayMedia()
        {
            OnOpenMediaEvent();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawEllipse(Fill, null, Origion, DefaultSize.Width / 2, DefaultSize.Height / 2);
            Size rectSize = new Size(DefaultSize.Width / 2, DefaultSize.Height / 2);
            // E.g. Origion (100,100) gives a circle of radius 15 and an image square 15×15
            // starting at (92.5,92.5).
            Point rectOrigin = new Point(Origion.X - rectSize.Width / 2, Origion.Y - rectSize.Height / 2);
            drawingContext.DrawRectangle(imageBrush, null, new Rect(rectOrigin, rectSize));
        }

        protected virtual void OnOpenMediaEvent()
        {
            OpenMediaEvent?.Invoke(this, EventArgs.Empty);
        }

    }
}
