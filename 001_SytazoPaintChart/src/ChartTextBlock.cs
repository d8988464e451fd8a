/*
 * Draws text around an origin point. Setting Text, FontSize or Foreground rebuilds a FormattedText
 * through RefreshVisual. OnRender then places the text by offsetting Origion according to the
 * horizontal and vertical alignments plus the left and top Padding. Origion, the alignments and
 * Padding take effect only on the next render, which SetOrigion requests but their setters do not.
 * The element is excluded from hit testing.
 */
using Sytazo.Windows.Media;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 图表文本
    /// </summary>
    public class ChartTextBlock : FrameworkElement
    {
        public ChartTextBlock()
        {
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Stays null until Text is first set to a non-empty string; LeftTop and GetRenderLeftTop
        /// return (0,0) while it is null.
        /// </summary>
        private FormattedText? _formatText = null;

        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RefreshVisual();
            }
        }

        private double _fontSize = 16D;

        public double FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                RefreshVisual();
            }
        }

        private Brush _foreground = BrushCreator.GetOrCreate("#FF464646");

        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                _foreground = value;
                RefreshVisual();
            }
        }

        private Point _origion;

        public Point Origion
        {
            get { return _origion; }
            set { _origion = value; }
        }

        /// <summary>
        /// Only Left and Top are used, as an offset added to the aligned position.
        /// </summary>
        public Thickness Padding = new Thickness(0D);

        private Point _leftTop;

        private HorizontalAlignment _textHorizonAlignment = HorizontalAlignment.Center;

        public HorizontalAlignment TextHorizonAlignment
        {
            get { return _textHorizonAlignment; }
            set { _textHorizonAlignment = value; }
        }

        private VerticalAlignment _textVerticalAlignment = VerticalAlignment.Center;

        public VerticalAlignment TextVerticalAlignment
        {
            get { return _textVerticalAlignment; }
            set { _textVerticalAlignment = value; }
        }

        public Point LeftTop
        {
            get
            {
                // Recomputed from the current origin and alignment on each read, and cached in
                // _leftTop.
                if (_formatText == null)
                {
                    return default(Point);
                }
                _leftTop = GetRenderLeftTop();
                return _leftTop;
            }
        }

        /// <summary>
        /// Set by RefreshVisual to the formatted text's width and height.
        /// </summary>
        private Size _contentSize;

        public Size ContentSize
        {
            get { return _contentSize; }
            private set { _contentSize = value; }
        }

        public void RefreshVisual()
        {
            // Null or empty text returns early, leaving the previous formatted text and
            // ContentSize in place.
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            // Font size and brush are fixed into the FormattedText here, which is why their
            // setters must rebuild it.
            _formatText = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("MicrosoftYaHei"),
                FontSize, Foreground);
            ContentSize = new Size(_formatText.Width, _formatText.Height);
            InvalidateVisual();
        }

        public void SetOrigion(Point origion)
        {
            Origion = origion;
            _leftTop = GetRenderLeftTop();
            InvalidateVisual();
        }

        private Point GetRenderLeftTop()
        {
            if (_formatText == null)
            {
                return default(Point);
            }
            var x = GetXFromHorizonAligment();
            var y = GetYFromVerticalAligment();
            return new Point(x + Padding.Left, y + Padding.Top);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            _leftTop = GetRenderLeftTop();
            drawingContext.DrawText(_formatText, LeftTop);
        }

        #region privates

        private double GetXFromHorizonAligment()
        {
            // Center puts the origin in the middle of the text. For an origin at (100, 50) and
            // text 40 wide and 20 high, centered both ways, the top-left is (80, 40).
            if (TextHorizonAlignment == HorizontalAlignment.Center)
            {
                return Origion.X - _formatText.Width / 2;
            }
            if (TextHorizonAlignment == HorizontalAlignment.Right)
            {
                return Origion.X - _formatText.Width;
            }
            // Left and Stretch both start the text at the origin.
            return Origion.X;
        }

        private double GetYFromVerticalAligment()
        {
            if (TextVerticalAlignment == VerticalAlignment.Center)
            {
                return Origion.Y - _formatText.Height / 2;
            }
            if (TextVerticalAlignment == VerticalAlignment.Top)
            {
                return Origion.Y;
            }
            // Bottom and Stretch both put the text's bottom edge on the origin.
            return Origion.Y - _formatText.Height;
        }
        #endregion
    }
}
