/*
 * Registers "arctan" as a unary operator, evaluated with Math.Atan and compiled as a call to
 * MathOptHelper.Atan.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class AtanMathOpt : MathOptBase
    {
        public AtanMathOpt() : base("arctan")
        {
        }

        /// <summary>
        /// Accepts any real input and returns radians strictly between -π/2 and π/2; for example
        /// arctan(1) ≈ 0.785.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Atan,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("AtanMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Atan = "arctan";
    }
}
