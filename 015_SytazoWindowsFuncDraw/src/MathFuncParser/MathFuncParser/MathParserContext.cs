/*
 * Holds the token spellings and tables that ExpressGenerate and MathParser share: the unary-minus
 * token, the variable name, bracket and bar characters, the operators that make a following sign
 * unary, and the named constants pi and e. Its helpers test tokens against these and against the
 * operators registered in MathOptManager.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;
using MathematicalExpression = Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

internal static class MathParserContext
{
    public const int HightLevel = 1000;
    public const int IntermediateLevel = 100;
    internal const string Minus = "-1*";
    internal const string Variable = "x";
    internal const string RightBracketString = ")";
    internal const char LeftBracketString = '(';
    internal const char AbsString = '|';

    private static readonly List<char> _hightPriorityOpt = new List<char>
    {
        '^',
        '*',
        '/'
    };

    internal static readonly List<char> Monocase = new List<char>
    {
        '+',
        '-',
        '*',
        '/',
        '^'
    };

    /// <summary>
    /// There is one ConstantExpression per name, handed out as is, so changing one changes every
    /// tree that uses it.
    /// </summary>
    private static readonly Dictionary<string, MathematicalExpression.ConstantExpression> _constantExpression =
        new Dictionary<string, MathematicalExpression.ConstantExpression>()
        {
            {
                "pi", new MathematicalExpression.ConstantExpression()
                {
                    Constant = Math.PI
                }
            },
            {
                "e", new MathematicalExpression.ConstantExpression()
                {
                    Constant = 2.7182818284590452354
                }
            }
        };


    internal static bool AreLeftBracket(char c)
    {
        return c == MathParserContext.LeftBracketString;
    }


    internal static bool AreNomalMathOpt(string mathApart)
    {
        // Tokens must equal a registered operator's OptExpression exactly.
        return MathOptManager.MathOpts.Any(temp => temp.OptExpression == mathApart);
    }

    /// <summary>
    /// Returns true when the token just before the cursor is a bar with an even number of bars
    /// ahead of it, meaning it opens a pair. For the tokens |, x, | a cursor of 1 gives true and a
    /// cursor of 3 gives false. The cursor must be at least 1.
    /// </summary>
    internal static bool AreAbsOpt(MathParserCourier courier)
    {
        if (courier.MathApart[courier.ApartIndex - 1].Equals(MathParserContext.AbsString.ToString()))
        {
            return courier.MathApart.Take(courier.ApartIndex - 1)
                       .Count(x => x.Equals(MathParserContext.AbsString.ToString()))
                   % 2 == 0;
        }

        return false;
    }

    internal static List<char> HightPriorityOpt => _hightPriorityOpt;

    internal static Dictionary<string, MathematicalExpression.ConstantExpression> ConstantExpression =>
        _constantExpression;
}
