/*
 * Applies ExecuteFunc to the value of its own sub-expressions evaluated in sequence; the running
 * left result handed in is ignored.
 */
using System;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 单目表达式，用于描述单目运算
    /// </summary>
    public class MonadicExpression : OptExpressionBase
    {
        public Func<double, double> ExecuteFunc;


        /// <inheritdoc />
        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce)
        {
            return ExecuteFunc(CalcSubExpression(mathematicalIntroduce.Variable));
        }
    }
}
