/*
 * Raises a negative base to a non-integer exponent with a real result where one exists. Pow turns
 * the exponent into a fraction p/q and uses the magnitude of the complex power, negated when p and
 * q are both odd. It returns NaN when p is odd and q is even, and sends every other case to
 * Math.Pow. The last fraction found is kept and reused for an exponent within tolerance of it.
 */
using System.Numerics;
using Rationals;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction;

public class PowExtension

{
    private Rational _beforelResult = Rational.Zero;

    public PowExtension()
    {
    }

    public double Pow(double x, double a)
    {
        // Example: for x = -8, a = 1/3 gives -2, a = 2/3 gives 4, and a = 0.5 gives NaN.
        if (x < 0 && Math.Abs(Math.Floor(a + 0.5) - a) > 0.00001)
        {
            Rational rational = ConvertRational(a);
            double result;
            if (!rational.Numerator.IsEven)
            {
                result = rational.Denominator.IsEven ? double.NaN : -1.0 * Complex.Pow(x, a).Magnitude;
            }
            else
            {
                result = Complex.Pow(x, a).Magnitude;
            }

            return result;
        }

        return Math.Pow(x, a);
    }

    private Rational ConvertRational(double n, double tolerance = 0.00001)
    {
        // A cache hit skips the denominator search, which helps when one exponent is used for many
        // x values.
        if (Math.Abs((double)_beforelResult - n) < tolerance)
            return _beforelResult;
        int sign = 1;
        if (n < 0)
        {
            sign = -1;
            n *= -1;
        }

        double integer = Math.Floor(n);
        n = n % 1;

        if (n < tolerance)
            return (Rational.Zero + (Rational)integer) * (Rational)sign;

        var min = 1 / tolerance;
        var rational = new Rational();

        // Denominators 1, 2, 3 and so on are tried while the best fraction so far is kept; for
        // 0.25 the first match is 0/1, and the search stops at 1/4 when i is 4 and the error is 0.
        for (int i = 1; i < 10000000; i++)
        {
            double denominator = i;
            double scaled = denominator * n;
            double numerator = Math.Round(scaled);
            double error = Math.Abs(numerator - scaled);
            if (error < min)
            {
                rational = (Rational)numerator;
                rational /= (Rational)denominator;
                rational += (Rational)integer;
                rational *= (Rational)sign;
                min = error;
                if (error < tolerance)
                {
                    _beforelResult = rational;
                    return rational;
                }
            }
        }

        _beforelResult = rational;

        return rational;
    }
}
