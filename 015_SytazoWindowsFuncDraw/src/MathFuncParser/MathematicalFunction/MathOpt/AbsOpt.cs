/*
 * Registers the "abs" token as a one-operand node evaluated with Math.Abs.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;

[CreateMathOpt]
internal class AbsOpt : MathOptBase
{
    public AbsOpt() : base("abs")
    {
    }

    public override MathematicalExpression.OptExpressionBase GetExecuteOpt()
    {
        MathematicalExpression.MonadicExpression monadicExpression = new MathematicalExpression.MonadicExpression();
        monadicExpression.FunctionalExpress = OptExpression;
        monadicExpression.ExecuteFunc = Math.Abs;

        // Also records a MathOptHelper method that takes one double and is named via ToMethodName;
        // GetMethod gives null if none matches.
        monadicExpression.Method = typeof(MathOptHelper).GetMethod(
            MathOptBase.ToMethodName(nameof(AbsOpt))!, new[] { typeof(double) });

        return monadicExpression;
    }
}
