/*
 * Checks the formula parser: evaluation with operator precedence, implicit multiplication and
 * absolute-value bars, rejection of bad input, symbolic derivatives and culture-independent
 * numbers. It also checks the Newton-Raphson and power helpers. CreateFunction gives a delegate
 * and CreateExpression an object with Func and DerivativeFunc, and the two must agree to nine
 * places.
 */
using System.Globalization;
using Sytazo.Windows.FuncDraw;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction;

namespace Tests.FuncDraw;

public class FuncParserTests
{
    [Theory]
    [InlineData("2*x+1", 2, 5)]
    [InlineData("1+2*3", 0, 7)]
    [InlineData("6/2*3", 0, 9)]
    [InlineData("2^3^2", 0, 64)]
    [InlineData("-x^2", 3, -9)]
    [InlineData("2(x+1)", 1, 4)]
    [InlineData("2sin(x)", Math.PI / 2, 2)]
    [InlineData("|x-3|", 1, 2)]
    [InlineData("-|x|", 3, -3)]
    [InlineData("2|x|", -3, 6)]
    [InlineData("log(8,2)", 0, 3)]
    [InlineData("root(2,x)", 9, 3)]
    [InlineData("x^(1/3)", -8, -2)]
    [InlineData("sin(pi/2)+e-e", 0, 1)]
    public void EvaluatesWithPrecedenceAndShorthand(string formula, double x, double expected)
    {
        Assert.Equal(expected, FuncCreator.CreateFunction(formula)(x), 9);
        Assert.Equal(expected, FuncCreator.CreateExpression(formula).Func(x), 9);
    }

    [Theory]
    [InlineData("x=1")]
    [InlineData("(x+1")]
    [InlineData("foo(x)")]
    [InlineData("")]
    public void BadFormulasGiveNull(string formula)
    {
        Assert.Null(FuncCreator.CreateFunction(formula));
        Assert.Null(FuncCreator.CreateExpression(formula));
    }

    [Theory]
    [InlineData("x^2", 3, 6)]
    [InlineData("1/x", 2, -0.25)]
    [InlineData("3*x+1", 5, 3)]
    [InlineData("arcsin(x)", 0, 1)]
    [InlineData("arccos(x)", 0, -1)]
    [InlineData("root(2,x)", 4, 0.25)]
    [InlineData("log(x,2)", 2, 0.7213475204444817)]
    public void DerivativesAreRight(string formula, double x, double expected)
    {
        Assert.Equal(expected, FuncCreator.CreateExpression(formula).DerivativeFunc(x), 9);
    }

    [Fact]
    public void NumbersParseTheSameInEveryCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // German culture uses a comma as its decimal separator, yet 1.5 still parses as one
            // and a half.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(1.5, FuncCreator.CreateFunction("1.5*x")(1));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void NewtonFindsRootsAndNegativeBasesFollowTheFraction()
    {
        Assert.Equal(Math.Sqrt(2), FuncHelper.NewtonRaphsonMethod(x => x * x - 2, x => 2 * x, 0, 3), 6);
        var pow = new PowExtension();
        // With a negative base, an exponent that is a fraction with an odd denominator takes the
        // real root. So (-8)^(1/3) = -2, and its square gives 4, while an even denominator gives
        // NaN.
        Assert.Equal(-2, pow.Pow(-8, 1 / 3d), 9);
        Assert.Equal(4, pow.Pow(-8, 2 / 3d), 9);
        Assert.True(double.IsNaN(pow.Pow(-8, 0.5)));
    }
}
