/*
 * Leaf node holding a fixed number. Evaluation returns it unchanged and ignores the courier
 * argument, and ToString formats it with the invariant culture.
 */
using System.Globalization;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    public class ConstantExpression : MathExpressionBase
    {
        private double _constant;

        public ConstantExpression()
        {
        }

        public double Constant
        {
            get => _constant;
            set => _constant = value;
        }

        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce)
        {
            return Constant;
        }

        public override string ToString()
        {
            // The invariant culture always uses '.' as the decimal separator, so 0.5 prints as
            // "0.5" even where the locale would write "0,5".
            return Constant.ToString(CultureInfo.InvariantCulture);
        }
    }
}
