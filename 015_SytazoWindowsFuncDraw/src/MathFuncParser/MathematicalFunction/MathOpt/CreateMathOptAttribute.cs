/*
 * A marker attribute with no data, placed on operator classes such as AbsOpt.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;

internal class CreateMathOptAttribute : Attribute
{
    public CreateMathOptAttribute()
    {
    }
}
