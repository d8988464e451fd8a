// Stand-in for SharpVectors' WpfDrawingSettings (the SVG library is not served here): the settings
// of an SVG reader; the callers keep the defaults, so it holds none.
namespace SharpVectors.Renderers.Wpf
{
    /// <summary>
    /// Settings of the conversion of an SVG document to a WPF drawing.
    /// </summary>
    public sealed class WpfDrawingSettings
    {
    }
}
