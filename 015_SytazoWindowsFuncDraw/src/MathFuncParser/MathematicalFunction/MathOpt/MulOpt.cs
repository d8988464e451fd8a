/*
 * Registers "*" as an infix binocular operator at Level 100 with no Method set. ExpressionCreator
 * builds "*" as Expression.Multiply from the token alone.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class MulOpt : MathOptBase
    {
        public MulOpt() : base("*")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new BinocularExpression
            {
                Level = 100,
                FunctionalExpress = OptExpression,
                Capability = MulMathOpt
            };
        }

        /// <summary>
        /// Evaluation uses the plain double product, for example 2.5 * 4 = 10.
        /// </summary>
        private static double MulMathOpt(double l, double r)
        {
            return l * r;
        }

        private const string Mul = "*";
    }
}
