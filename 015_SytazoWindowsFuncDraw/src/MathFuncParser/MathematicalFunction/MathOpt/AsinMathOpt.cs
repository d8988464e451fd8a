/*
 * Registers "arcsin" as a unary operator, evaluated with Math.Asin and compiled as a call to
 * MathOptHelper.Asin.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class AsinMathOpt : MathOptBase
    {
        public AsinMathOpt() : base("arcsin")
        {
        }

        /// <summary>
        /// The domain is [-1, 1] and the result is in radians: arcsin(1) ≈ 1.571, while arcsin(2)
        /// is NaN on both paths.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Asin,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("AsinMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Asin = "arcsin";
    }
}
