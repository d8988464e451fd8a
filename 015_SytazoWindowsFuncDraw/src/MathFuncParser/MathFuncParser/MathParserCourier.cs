/*
 * Carries the token list and the read cursor shared by the parser's recursive calls; MathApart
 * must be set before reading.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

internal class MathParserCourier
{
    private List<string>? _mathAparts;
    private int _apartIndex;

    public List<string> MathApart
    {
        get => _mathAparts!;
        set => _mathAparts = value;
    }

    public int ApartIndex
    {
        get => _apartIndex;
        set => _apartIndex = value;
    }
}
