/*
 * Registers "cos" as a unary operator. The parse tree evaluates with Math.Cos, and the compiled
 * tree calls MathOptHelper.Cos, which forwards to the same method.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class CosMathOpt : MathOptBase
    {
        public CosMathOpt() : base("cos")
        {
        }

        /// <summary>
        /// The input is in radians, so cos(π) = -1; 180 is not treated as degrees.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Cos,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("CosMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Cos = "cos";
    }
}
