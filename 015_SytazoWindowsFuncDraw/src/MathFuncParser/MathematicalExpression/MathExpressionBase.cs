/*
 * Base node of the evaluation tree: a node may hold child nodes in SubExpression and computes a
 * double from a courier that carries the variable and the running left result.
 */
using System.Collections.Generic;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 函数表达式基类
    /// </summary>
    public abstract class MathExpressionBase
    {

        public List<MathExpressionBase> SubExpression { get; set; } // 用于存储其他表达式的列表


        /// <summary>
        /// 把计算语法树，转换为可以运算的结果
        /// </summary>
        /// <param name="mathematicalIntroduce">递归出来的值</param>
        /// <returns></returns>
        internal abstract double CalculateInner(MathematicalCourier mathematicalIntroduce);

    }
}
