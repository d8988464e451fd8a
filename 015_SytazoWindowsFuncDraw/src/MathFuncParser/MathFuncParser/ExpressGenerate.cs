/*
 * Turns a formula string into a flat list of string tokens for MathParser. GenerateExpress runs
 * fixed stages on Express in order: lowercasing, mapping full-width characters to ASCII, checking
 * for '=' and counting brackets and bars, collapsing doubled signs and dropping spaces, and
 * rewriting |...| pairs as " abs(...)". A final left-to-right scan follows. During the scan,
 * helpers read names, numbers, unary signs and '(' into the MathAparts list and return the index
 * of the last character they consumed. FuncBuffer is shared scratch space and is cleared after
 * each token.
 */
using System.Text;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

internal class ExpressGenerate
{
    private readonly List<Func<char, bool>> _negativePositiveMinusAreaTwo;
    private readonly List<Func<char, bool>> _negativePositiveMinusAreaOne;
    private readonly StringBuilder _funcBuffer = new(16);
    private readonly List<string> _mathAparts = new();

    public ExpressGenerate(string express)
    {
        // Null and empty input both throw, so every later stage can index the string.
        if (string.IsNullOrEmpty(express))
            throw new ArgumentNullException("express can not be null");
        Express = express;

        // These predicates test the character before a '+' or '-': an operator, '(', ',' or a bar
        // that follows '(' lets the sign be unary.
        _negativePositiveMinusAreaOne = new List<Func<char, bool>>
        {
            MathParserContext.Monocase.Contains,
            c => c == MathParserContext.LeftBracketString,
            c => c == ',',
            AreAbs
        };

        // The character after a unary sign must start an operand: a digit, a letter, '(' or '|',
        // or the space that begins an inserted " abs(".
        _negativePositiveMinusAreaTwo = new List<Func<char, bool>>
        {
            char.IsDigit,
            char.IsLetter,
            c => c == '(',
            c => c == '|',
            c => c == ' '
        };
    }


    private StringBuilder FuncBuffer => _funcBuffer;

    private string Express { get; set; }

    private List<string> MathAparts => _mathAparts;

    public List<string> GenerateExpress()
    {
        // Lowercasing lets input such as "X" or "PI" match the lowercase variable and constant
        // names in MathParserContext.
        Express = Express.ToLower();
        Express = ToDBC(Express);

        // Validation runs after ToDBC, so full-width '=', brackets and bars are counted as well.
        Verificate(Express);
        RemoveDistinct();

        // RemoveDistinct has already dropped every space, so any space the scan meets comes from
        // an inserted " abs(". That space lets GenerateMul add '*' in "2|x|", which becomes "2
        // abs(x)" and then the tokens 2, *, abs, (, x, ).
        Express = GenerateAbs(Express);

        string express = Express;
        for (int i = 0; i < express.Length; i++)
        {
            char ch = express[i];
            // Letters and digits go to helpers that return the index of the last character they
            // read, and the loop's increment steps past it. A unary '-' becomes the single Minus
            // token, and a unary '+' adds nothing. '(' may get an implicit '*'. Spaces are
            // skipped, and anything else, such as ')', ',' or a binary operator, becomes a
            // one-character token.
            if (char.IsLetter(ch))
                i = GenerateMul(i);
            else if (char.IsDigit(ch))
                i = ReadNum(i);
            else if (ArePositiveMinus(express, i, ch))
                i = GenerateMinus(i);
            else if (ch == MathParserContext.LeftBracketString)
                GenerateLeftBracket(i);
            else if (ch != ' ')
                MathAparts.Add(ch.ToString());
        }

        return MathAparts;
    }

    private string GenerateAbs(string express)
    {
        int counter = 0;
        return GenerateAbs(ref counter, express);
    }

    /// <summary>
    /// Bars are rewritten per bracket depth: odd is true while a bar opened at this depth waits for
    /// its close, so bars alternate between opening and closing, and a nested absolute value needs
    /// its own parentheses. A '(' recurses, and the inner call stops on its ')', which the i++ then
    /// skips. A ')' met while a bar is open throws. Example: "|(x)|" becomes " abs((x))".
    /// </summary>
    private string GenerateAbs(ref int i, string express)
    {
        bool odd = false;
        while (i < express.Length)
        {
            if (express[i] == '|')
            {
                if (odd)
                    express = express.Remove(i, 1).Insert(i, MathParserContext.RightBracketString);
                else
                {
                    express = express.Remove(i, 1).Insert(i, " abs(");
                    // Moves i onto the inserted '(' so the i++ below steps past it instead of
                    // recursing into it.
                    i += " abs(".Length - 1;
                }

                odd = !odd;
            }
            else if (express[i] == MathParserContext.LeftBracketString)
            {
                i++;
                express = GenerateAbs(ref i, express);
            }
            else if (express[i] == MathParserContext.RightBracketString[0])
                if (!odd)
                    break;
                else
                    throw new ParenthesesDoNotMatchException("绝对值不匹配");

            i++;
        }


        return express;
    }

    /// <summary>
    /// A sign is unary when the next character starts an operand and the sign is first or follows
    /// an operator, '(' or ','. In "2*-x" the '-' follows '*' and is unary, while in "2-x" it
    /// follows a digit and stays binary. A sign in the last position is never unary.
    /// </summary>
    private bool ArePositiveMinus(string str, int i, char ch)
    {
        if (i + 1 >= str.Length)
            return false;

        if (ch == '-' || ch == '+')
        {
            if (_negativePositiveMinusAreaTwo.Any(temp => temp.Invoke(str[i + 1])))
                if (i == 0 || _negativePositiveMinusAreaOne.Any(temp => temp.Invoke(str[i - 1])))
                    return true;

            return false;
        }

        return false;
    }

    private bool AreAbs(char str)
    {
        if (str == '|')
            return MathAparts.Last() == MathParserContext.LeftBracketString.ToString();

        return false;
    }


    private int GenerateMinus(int i)
    {
        if (Express[i] == '-')
            MathAparts.Add(MathParserContext.Minus);
        return i;
    }

    /// <summary>
    /// Each replacement runs once, in this order, so "x--2" becomes "x+2" and "x+-2" becomes "x-2".
    /// </summary>
    private void RemoveDistinct()
    {
        string express = Express;
        express = express.Replace("+-", "-");
        express = express.Replace("-+", "-");
        express = express.Replace("--", "+");
        express = express.Replace(" ", "");
        Express = express;
    }

    /// <summary>
    /// Adds an implicit '*' before '(' when the previous character is a digit or ')', or the last
    /// token is the variable. So "2(x+1)" and "x(x)" multiply, while a name such as "abs(" is left
    /// alone.
    /// </summary>
    private void GenerateLeftBracket(int i)
    {
        if (i != 0)
        {
            if (char.IsDigit(Express[i - 1]) || MathAparts.Last() == MathParserContext.Variable ||
                Express[i - 1].ToString() == MathParserContext.RightBracketString)
            {
                MathAparts.Add("*");
                MathAparts.Add(MathParserContext.LeftBracketString.ToString());
                return;
            }
        }

        MathAparts.Add(MathParserContext.LeftBracketString.ToString());
    }


    /// <summary>
    /// Reads a run of letters and digits as one name, so "x2" is a single token. A '*' is added
    /// when the run follows a digit or ')', or follows a space whose left neighbour is a letter,
    /// digit or ')'. For example, "2x" gives 2, *, x.
    /// </summary>
    private int GenerateMul(int i)
    {
        char ch = Express[i];
        if (i != 0)
            if (char.IsDigit(Express[i - 1]) || Express[i - 1] == MathParserContext.RightBracketString[0])
                MathAparts.Add("*");

        if (i > 1)
            if (Express[i - 1] == ' ')
                if (char.IsLetterOrDigit(Express[i - 2]) || Express[i - 2] == MathParserContext.RightBracketString[0])
                    MathAparts.Add("*");

        FuncBuffer.Append(ch);
        while (i + 1 < Express.Length && char.IsLetterOrDigit(Express[i + 1]))
            FuncBuffer.Append(Express[++i]);
        MathAparts.Add(FuncBuffer.ToString());
        FuncBuffer.Clear();
        return i;
    }

    /// <summary>
    /// Digits and dots are read greedily as one token, so "1.2.3" stays whole, fails number parsing
    /// in MathParser and ends there as an unrecognised token.
    /// </summary>
    private int ReadNum(int i)
    {
        char ch = Express[i];
        FuncBuffer.Append(ch);
        while (i + 1 < Express.Length && (char.IsDigit(Express[i + 1]) || Express[i + 1] == '.'))
            FuncBuffer.Append(Express[++i]);
        MathAparts.Add(FuncBuffer.ToString());
        FuncBuffer.Clear();
        return i;
    }

    /// <summary>
    /// Only counts are compared: '(' and ')' must be equal in number and '|' must occur an even
    /// number of times, which says nothing about their order.
    /// </summary>
    private static void Verificate(string str)
    {
        if (str.Contains('='))
            throw new ExpressException("表达式不能包括等于号");
        int leftBracketCount = str.Count(temp => temp == MathParserContext.LeftBracketString);
        int rightBracketCount = str.Count(temp => temp == ')');
        if (leftBracketCount != rightBracketCount)
            throw new ParenthesesDoNotMatchException();

        int absCount = str.Count(temp => temp == MathParserContext.AbsString);
        if (absCount % 2 == 1)
            throw new ParenthesesDoNotMatchException("绝对值不匹配");
    }

    /// <summary>
    /// Maps the ideographic space U+3000 to ' ', and maps the full-width forms U+FF01 to U+FF5E to
    /// ASCII by subtracting 65248. For example, full-width '(' (65288) becomes '(' (40). All other
    /// characters are kept.
    /// </summary>
    private static string ToDBC(string str)
    {
        char[] chArray = str.ToCharArray();
        for (int i = 0; i < chArray.Length; ++i)
        {
            char c = chArray[i];
            if (c == 12288)
            {
                chArray[i] = ' ';
            }
            else
            {
                if (c > 65280)
                {
                    if (c < 65375)
                        chArray[i] = (char)(c - 65248);
                }
            }
        }

        return new string(chArray);
    }
}
