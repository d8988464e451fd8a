/*
 * Constant node that yields Math.PI, ignoring both the variable and the running result.
 */
using System;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// PI 表达式，用于通知解析器 Pi的存在
    /// </summary>
    public class PiExpression : MathExpressionBase
    {
        /// <inheritdoc />
        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce)
        {
            return Math.PI;
        }
    }
}
