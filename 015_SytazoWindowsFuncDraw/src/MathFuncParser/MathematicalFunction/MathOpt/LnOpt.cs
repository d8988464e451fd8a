/*
 * Registers "ln" as a unary natural-logarithm operator. The class name ends in "Opt" rather than
 * "MathOpt", so ToMethodName yields "Ln" and binds MathOptHelper.Ln.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class LnOpt : MathOptBase
    {
        public LnOpt() : base("ln")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            // Math.Log(p, Math.E) and Math.Log(x) both give the natural logarithm: ln(1) = 0,
            // ln(0) = -Infinity, and negative inputs give NaN.
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = p => Math.Log(p, Math.E),
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("LnOpt"), new[] { typeof(double) })!
            };
        }
    }
}
