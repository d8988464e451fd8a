/*
 * Registers "cot" as a unary operator. Both evaluation and the compiled call route to
 * MathTrigonometricExtension.Cot, directly or through MathOptHelper.Cot.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class CotMathOpt : MathOptBase
    {
        public CotMathOpt() : base("cot")
        {
        }

        /// <summary>
        /// ToMethodName("CotMathOpt") yields "Cot", so renaming the class or the helper method
        /// breaks the lookup.
        /// </summary>
        public override OptExpressionBase GetExecuteOpt()
        {
            return new MonadicExpression()
            {
                FunctionalExpress = OptExpression,
                ExecuteFunc = MathTrigonometricExtension.Cot,
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("CotMathOpt"), new[] { typeof(double) })!
            };
        }

        private const string Cot = "cot";
    }
}
