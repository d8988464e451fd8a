/*
 * Static targets for compiled expression trees. They are found by reflection under names derived
 * from the operator class names, so renaming one or changing its signature makes the matching
 * GetMethod return null. Most forward to System.Math, Cot, Csc and Sec use
 * MathTrigonometricExtension, and Pow and Root share one static PowExtension.
 */
using System;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    public static class MathOptHelper
    {
        public static double Abs(double x)
        {
            return Math.Abs(x);
        }

        /// <summary>
        /// 以e为底的对数
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double Ln(double x)
        {
            return Math.Log(x);
        }

        /// <summary>
        /// The name Minus is what ExpressionCreator checks before emitting Expression.Negate. Note
        /// that -1 * 0 gives -0.0.
        /// </summary>
        public static double Minus(double x)
        {
            return -1 * x;
        }

        public static double Sqrt(double x)
        {
            return Math.Sqrt(x);
        }

        public static double Acos(double x)
        {
            return Math.Acos(x);
        }

        public static double Asin(double x)
        {
            return Math.Asin(x);
        }

        public static double Atan(double x)
        {
            return Math.Atan(x);
        }

        public static double Cos(double x)
        {
            return Math.Cos(x);
        }

        /// <summary>
        /// cot
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double Cot(double x)
        {
            return MathTrigonometricExtension.Cot(x);
        }

        /// <summary>
        /// csc
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double Csc(double x)
        {
            return MathTrigonometricExtension.Csc(x);
        }

        /// <summary>
        /// sec
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double Sec(double x)
        {
            return MathTrigonometricExtension.Sec(x);
        }

        public static double Sin(double x)
        {
            return Math.Sin(x);
        }

        public static double Tan(double x)
        {
            return Math.Tan(x);
        }

        /// <summary>
        /// Logarithm of a in base newBase: Log(100, 10) = 2.
        /// </summary>
        public static double Log(double a, double newBase)
        {
            return Math.Log(a, newBase);
        }

        public static double Pow(double x, double a)
        {
            return powExtension.Pow(x, a);
        }

        /// <summary>
        /// The index comes first: Root(3, 8) raises 8 to 1/3.0, and a = 0 makes the exponent
        /// +Infinity.
        /// </summary>
        public static double Root(double a, double x)
        {
            return powExtension.Pow(x, 1 / a);
        }

        /// <summary>
        /// One instance serves every Pow and Root call made from compiled delegates.
        /// </summary>
        private static readonly PowExtension powExtension = new PowExtension();
    }
}
