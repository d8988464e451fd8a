/*
 * Registers the unary negation token "-1*", evaluated as -1 * x. It is compiled to
 * Expression.Negate because its Method is MathOptHelper.Minus.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class MinusOpt : MathOptBase
    {
        public MinusOpt() : base("-1*")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                Level = 100,
                CanSplit = true,
                FunctionalExpress = OptExpression,
                ExecuteFunc = x => -1 * x,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("MinusOpt"), new[] { typeof(double) })!
            };
        }

        public const string Minus = "-1*";
    }
}
