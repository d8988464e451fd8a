/*
 * Registers "sec" as a unary operator. Evaluation calls MathTrigonometricExtension.Sec directly,
 * and compiled trees reach it through MathOptHelper.Sec.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class SecMathOpt : MathOptBase
    {
        public SecMathOpt() : base("sec")
        {
        }

        /// <summary>
        /// ToMethodName("SecMathOpt") yields "Sec"; the helper must keep that name and a single
        /// double parameter.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = MathTrigonometricExtension.Sec,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("SecMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Sec = "sec";
    }
}
