/*
 * Registers "/" as a two-operand node computing l / r.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;

[CreateMathOpt]
internal class DivideOpt : MathOptBase
{
    private const string Divide = @"/";

    public DivideOpt() : base(Divide)
    {
    }

    public override MathematicalExpression.OptExpressionBase GetExecuteOpt()
    {
        // A Level above zero makes MathPriority regroup '/' ahead of lower-level operators.
        return new MathematicalExpression.BinocularExpression
        {
            Level = 100,
            FunctionalExpress = OptExpression,
            Capability = DivideMathOpt
        };
    }

    private static double DivideMathOpt(double l, double r)
    {
        // This is double division, so a zero divisor gives infinity or NaN instead of throwing.
        return l / r;
    }


    private static class DivideMathOpCache
    {
        public static Func<double, double, double>? Capability;
    }
}
