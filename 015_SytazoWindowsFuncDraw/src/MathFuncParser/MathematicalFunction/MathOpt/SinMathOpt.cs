/*
 * Registers "sin" as a unary operator, evaluated with Math.Sin and compiled as a call to
 * MathOptHelper.Sin.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class SinMathOpt : MathOptBase
    {
        public SinMathOpt() : base("sin")
        {
        }

        /// <summary>
        /// The input is in radians, so sin(π/2) = 1. Both paths use the same Math.Sin, which keeps
        /// parse-time and compiled values equal.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Sin,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("SinMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Sin = "sin";
    }
}
