/*
 * Leaf node that returns the courier's variable, so it evaluates to x whatever the running left
 * result is, and prints as x.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 变量表达式
    /// </summary>
    public class VariableExpression : MathExpressionBase
    {
        /// <inheritdoc />
        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce) => mathematicalIntroduce.Variable;

        public override string ToString() => "x";
    }
}
