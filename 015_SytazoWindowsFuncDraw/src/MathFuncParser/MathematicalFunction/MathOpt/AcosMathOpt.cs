/*
 * Registers the "arccos" token as a unary operator. Its parse-time evaluation uses Math.Acos, and
 * its compiled form calls MathOptHelper.Acos, which forwards to the same method.
 */
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class AcosMathOpt : MathOptBase
    {
        public AcosMathOpt() : base("arccos")
        {
        }

        /// <summary>
        /// ToMethodName strips "MathOpt" to find Acos(double). Inputs outside [-1, 1] give NaN, and
        /// arccos(-1) = π.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = Math.Acos,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("AcosMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Acos = "arccos";
    }
}
