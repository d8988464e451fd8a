/*
 * Evaluates a two-operand operation through the Capability delegate. With ReadForward true, the
 * default, the left operand is the running result handed in by the enclosing sequence and the
 * right is the value of its own sub-expressions; with it false, sub-expressions 0 and 1 are
 * evaluated separately as left and right.
 */
using System;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 二元表达式，描述二元运算
    /// </summary>
    internal class BinocularExpression : OptExpressionBase
    {
        public Func<double, double, double> Capability;
        private bool _readForward = true;
        public BinocularExpression()
        {
            CanSplit = true;
        }

        /// <summary>
        /// 用于标明二元表达式是否需要优先考虑前侧表达式，与前侧的值
        /// </summary>
        public bool ReadForward
        {
            get => _readForward;
            set => _readForward = value;
        }

        /// <inheritdoc />
        internal override double CalculateInner(MathematicalCourier mathematicalIntroduce)
        {
            double left;
            double right;
            if (ReadForward)
            {
                left = mathematicalIntroduce.LeftResult;
                right = CalcSubExpression(mathematicalIntroduce.Variable);
            }
            else
            {
                // Each side starts from a fresh courier whose LeftResult is zero, and
                // SubExpression needs at least two entries here or the index throws.
                left = ReMath(mathematicalIntroduce.Variable, 0);
                right = ReMath(mathematicalIntroduce.Variable, 1);
            }

            return Capability(left, right);
        }

        private double ReMath(double x, int serial)
        {
            var courier = new MathematicalCourier { Variable = x };

            return SubExpression[serial].CalculateInner(courier);
        }
    }
}
