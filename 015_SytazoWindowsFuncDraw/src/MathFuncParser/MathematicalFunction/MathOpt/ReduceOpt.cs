/*
 * Registers "-" as infix subtraction with no Level or Method set. ExpressionCreator compiles it as
 * Expression.Subtract from the token.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class ReduceOpt : MathOptBase
    {
        public ReduceOpt() : base("-")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new BinocularExpression
            {
                FunctionalExpress = OptExpression,
                Capability = ReduceOperation
            };
        }

        /// <summary>
        /// Left minus right: 7 - 2 = 5.
        /// </summary>
        private static double ReduceOperation(double l, double r)
        {
            return l - r;
        }
    }
}
