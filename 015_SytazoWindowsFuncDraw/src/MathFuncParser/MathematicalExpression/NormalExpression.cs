/*
 * Top-level evaluable expression. CalculateByVariable seeds a courier with x and a zero running
 * result, then the sub-expressions run in order. Each result is written back into LeftResult, so
 * the next node, such as a forward-reading binary operator, can take it as its left operand.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 普通表达式，即由四则运算组成的表达式
    /// </summary>
    public class NormalExpression : MathExpressionBase
    {

        public NormalExpression()
        {
            SubExpression = new List<MathExpressionBase>();
        }

        public double CalculateByVariable(double x)
        {
            var courier = new MathematicalCourier();
            courier.Variable = x;
            courier.LeftResult = 0;

            return CalculateInner(courier);
        }
        /// <inheritdoc />
        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce)
        {
            // The courier is shared and mutated, so when this node is nested it overwrites its
            // caller's LeftResult. With no sub-expressions the incoming LeftResult is returned
            // unchanged, which is 0 from CalculateByVariable.
            var res = mathematicalIntroduce.LeftResult;
            for (var i = 0; i < SubExpression.Count; i++)
            {
                res = SubExpression[i].CalculateInner(mathematicalIntroduce);
                mathematicalIntroduce.LeftResult = res;
            }

            return res;
        }

        public override string ToString() => $" {SubExpression.Aggregate("", ((s, expressionBase) => s + expressionBase.ToString()))} ";

    }
}
