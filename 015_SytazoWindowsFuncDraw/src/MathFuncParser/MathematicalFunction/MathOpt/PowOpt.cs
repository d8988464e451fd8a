/*
 * Registers "^" as an infix operator at Level 1000, above the 100 of "*" and "-1*", through a
 * private BinocularExpression subclass.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class PowOpt : MathOptBase
    {
        public PowOpt() : base("^")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new Pow(OptExpression);
        }

        /// <summary>
        /// Each node owns its own PowExtension. Capability takes the base then the exponent, the
        /// same order as MathOptHelper.Pow, which ExpressionCreator binds itself for "^".
        /// </summary>
        private class Pow : BinocularExpression
        {
            private readonly PowExtension powExtension = new PowExtension();

            public Pow(string optExpression)
            {
                Level = 1000;
                FunctionalExpress = optExpression;
                Capability = (x, a) => powExtension.Pow(x, a);
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("PowOpt"), new[] { typeof(double), typeof(double) })!;
            }
        }

        private const string Power = "^";
    }
}
