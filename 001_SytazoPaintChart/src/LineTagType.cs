/*
 * Lists the tag shape choices, with None meaning no shape.
 */
namespace Sytazo.Paint.Chart;

public enum LineTagType
{
    None,
    Ellipse,
    Rectangle,
    Triangle
}
