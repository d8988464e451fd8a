/*
 * Computes cotangent, cosecant and secant as 1 divided by Math.Tan, Math.Sin and Math.Cos; where
 * those are zero, double division yields infinity rather than an exception.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction;

internal static class MathTrigonometricExtension
{
    private const double Ratio = 1.0;

    public static double Cot(double a)
    {
        return Ratio / Math.Tan(a);
    }

    public static double Csc(double a)
    {
        return Ratio / Math.Sin(a);
    }

    public static double Sec(double a)
    {
        return Ratio / Math.Cos(a);
    }
}
