/*
 * Registers "tan" as a unary operator, evaluated with Math.Tan and compiled as a call to
 * MathOptHelper.Tan.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class TanMathOpt : MathOptBase
    {
        public TanMathOpt() : base("tan")
        {
        }

        /// <summary>
        /// The input is in radians. Near π/2, Math.Tan returns very large finite values rather than
        /// Infinity, because π/2 has no exact double.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Tan,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("TanMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Tan = "tan";
    }
}
