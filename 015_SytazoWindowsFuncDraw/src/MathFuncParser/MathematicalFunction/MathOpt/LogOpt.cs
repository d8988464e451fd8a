/*
 * Registers "log" as a two-argument function node rather than an infix operator, with CanSplit and
 * ReadForward both off, as root has.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class LogOpt : MathOptBase
    {
        public LogOpt() : base("log")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new BinocularExpression
            {
                CanSplit = false,
                ReadForward = false,
                FunctionalExpress = OptExpression,
                Capability = Log,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("LogOpt"), new[] { typeof(double), typeof(double) })!
            };
        }

        /// <summary>
        /// Math.Log(a, x) is the logarithm of a in base x, so Log(8, 2) = 3. MathOptHelper.Log
        /// takes the same argument order for the compiled path.
        /// </summary>
        private static double Log(double a, double x)
        {
            return Math.Log(a, x);
        }
    }
}
