/*
 * Registers "csc" as a unary operator. Evaluation calls MathTrigonometricExtension.Csc directly,
 * and compiled trees reach it through MathOptHelper.Csc.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class CscMathOpt : MathOptBase
    {
        public CscMathOpt() : base("csc")
        {
        }

        /// <summary>
        /// Both paths share one implementation, so values seen while parsing match those of the
        /// compiled delegate.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = MathTrigonometricExtension.Csc,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("CscMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Csc = "csc";
    }
}
