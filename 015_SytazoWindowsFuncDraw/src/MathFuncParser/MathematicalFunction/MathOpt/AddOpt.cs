/*
 * Registers "+" as a two-operand node whose Capability returns l + r. No Level is set here, unlike
 * in DivideOpt, so its Level stays the node's default.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;

[CreateMathOpt]
internal class AddOpt : MathOptBase
{
    public const string Add = "+";

    public AddOpt() : base(Add)
    {
    }

    public override MathematicalExpression.OptExpressionBase GetExecuteOpt()
    {
        return new MathematicalExpression.BinocularExpression
        {
            FunctionalExpress = OptExpression,
            Capability = AddMathOpt
        };
    }


    private static double AddMathOpt(double l, double r)
    {
        return l + r;
    }
}
