/*
 * Mutable state passed down during evaluation: the current x value and the result accumulated so
 * far.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 数学运算的的中间值
    /// </summary>
    internal class MathematicalCourier
    {
        public double LeftResult { get; set; }  // 左侧的结果

        public double Variable { get; set; }    // 变量的值

    }
}
