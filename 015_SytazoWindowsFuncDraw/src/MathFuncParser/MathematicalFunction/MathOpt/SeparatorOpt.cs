/*
 * Registers "," as an operator node that carries only its token: unlike the other unary entries,
 * it sets neither ExecuteFunc nor Method.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class SeparatorOpt : MathOptBase
    {
        public SeparatorOpt() : base(",")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression
            };
        }
    }
}
