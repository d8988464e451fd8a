/*
 * Anchor is a teal, 10-pixel square draggable thumb used as the canvas anchor point.
 */
namespace Sytazo.Windows.FuncDraw
{
    public class Anchor : AttachThumbBase
    {
        private const double DefaultSize = 10;

        public Anchor() : base(DefaultSize, DefaultSize)
        {
            Background = FuncContext.AnchorNomalBrush;
        }
    }
}
