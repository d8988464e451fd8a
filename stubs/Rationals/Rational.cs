// Stand-in for the Rationals library (not served here): the members that FuncDraw's PowExtension
// calls, with the exact arithmetic handed on to the served Fractions package.
using System.Numerics;
using Fractions;

namespace Rationals
{
    /// <summary>
    /// 有理数
    /// </summary>
    public readonly struct Rational
    {
        private readonly Fraction _value;

        private Rational(Fraction value)
        {
            _value = value;
        }

        public static Rational Zero => new Rational(Fraction.Zero);

        public BigInteger Numerator => _value.Numerator;

        public BigInteger Denominator => _value.Denominator;

        public static explicit operator double(Rational rational) => (double) rational._value;

        public static explicit operator Rational(double value) => new Rational((Fraction) value);

        public static Rational operator +(Rational left, Rational right) => new Rational(left._value + right._value);

        public static Rational operator *(Rational left, Rational right) => new Rational(left._value * right._value);

        public static Rational operator /(Rational left, Rational right) => new Rational(left._value / right._value);
    }
}
