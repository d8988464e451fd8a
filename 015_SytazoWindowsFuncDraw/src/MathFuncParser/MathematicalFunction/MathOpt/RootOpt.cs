/*
 * Registers "root" as a two-argument function node, built like log, with CanSplit and ReadForward
 * off.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [CreateMathOpt]
    internal class RootOpt : MathOptBase
    {
        public RootOpt() : base("root")
        {
        }

        public override OptExpressionBase GetExecuteOpt()
        {
            return new Root(OptExpression);
        }
        private class Root : BinocularExpression
        {
            private readonly PowExtension powExtension = new PowExtension();

            public Root(string optExpression)
            {
                CanSplit = false;
                ReadForward = false;
                FunctionalExpress = optExpression;
                // The index comes first: (3, 8) evaluates 8 raised to 1/3.0, in the same order
                // MathOptHelper.Root uses for the compiled path. An index of 0 gives an exponent
                // of +Infinity.
                Capability = (a, x) => powExtension.Pow(x, 1 / a);
                Method = typeof(MathOptHelper).GetMethod(ToMethodName("RootOpt"), new[] { typeof(double), typeof(double) })!;
            }
        }
    }
}
