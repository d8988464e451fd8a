/*
 * Base for operator nodes. It holds a reflected method, a text label used by ToString, a
 * precedence Level and the CanSplit flag. It also gives subclasses CalcSubExpression, which
 * evaluates the children left to right in a fresh courier, so the children see only their own
 * running result and never the caller's.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 运算操作类表达式基类
    /// </summary>
    public abstract class OptExpressionBase : MathExpressionBase
    {

        /// <summary>
        /// 用于指向函数类型的方法
        /// </summary>
        internal MethodInfo Method { get; set; }

        /// <summary>
        /// 用于记录函数表达式的描述
        /// </summary>
        public string FunctionalExpress;

        protected OptExpressionBase()
        {
            SubExpression = new List<MathExpressionBase>();
        }
        /// <summary>
        /// 用于标记优先级
        ///1为常见的加法和减法
        ///2为乘法和除法
        ///3为绝大多数的单目操作
        ///4为幂运算
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 用于标记是否可以解析剩余符号
        /// </summary>
        public bool CanSplit { get; set; }
        /// <summary>
        /// The running result starts at 0 and is returned as is when SubExpression is empty;
        /// otherwise the last child's value is returned.
        /// </summary>
        protected double CalcSubExpression(double x)
        {
            var courier = new MathematicalCourier { Variable = x };
            foreach (var expression in SubExpression)
                courier.LeftResult = expression.CalculateInner(courier);
            return courier.LeftResult;
        }
        public override string ToString() => $"{FunctionalExpress} {SubExpression.Aggregate(string.Empty, ((s, expressionBase) => s + expressionBase.ToString()))} ";

    }
}
