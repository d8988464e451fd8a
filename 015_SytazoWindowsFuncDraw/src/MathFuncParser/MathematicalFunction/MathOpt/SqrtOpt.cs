/*
 * Registers "sqrt" as a unary operator. ToMethodName("SqrtOpt") strips "Opt" to bind
 * MathOptHelper.Sqrt.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class SqrtOpt : MathOptBase
    {
        public SqrtOpt() : base("sqrt")
        {
        }

        /// <summary>
        /// Both paths use Math.Sqrt: sqrt(4) = 2, while sqrt(-1) is NaN.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Sqrt,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("SqrtOpt"), new[] { typeof(double) })!
            };
        }

        private const string Sqrt = "sqrt";
    }
}
