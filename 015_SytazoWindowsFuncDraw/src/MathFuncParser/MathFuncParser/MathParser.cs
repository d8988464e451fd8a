/*
 * Parses a formula into a NormalExpression tree. ExpressGenerate supplies the tokens, and a
 * MathParserCourier carries them with one shared cursor. EstablishMathematicalExpression fills a
 * group by calling ReadMathematicalFunction until the tokens run out or a ')' or ',' ends the
 * group. ReadMathematicalFunction consumes one token and returns a node, recursing for bracket
 * groups and operator operands, so both methods advance the same ApartIndex. MathPriority then
 * regroups the finished tree by operator level.
 */
using System.Globalization;
using MathematicalExpression = Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;


public static class MathParser
{
    public static MathematicalExpression.NormalExpression Parser(string str)
    {
        ExpressGenerate generator = new ExpressGenerate(str);
        MathParserCourier courier = new MathParserCourier
        {
            MathApart = generator.GenerateExpress()
        };
        return ConvertMathApartsToExpression(courier);
    }

    private static MathematicalExpression.NormalExpression ConvertMathApartsToExpression(
        MathParserCourier mathParserCarriage)
    {
        MathematicalExpression.NormalExpression math = new MathematicalExpression.NormalExpression();


        EstablishMathematicalExpression(mathParserCarriage, math);

        // Regrouping waits until the whole tree exists, because it reorders siblings inside every
        // group.
        MathPriority.GeneratePriority(math);

        return math;
    }

    private static MathematicalExpression.MathExpressionBase? ReadMathematicalFunction(
        MathParserCourier mathParserCarriage)
    {
        // At the end of the tokens this returns null, which an operator then reports as a missing
        // operand.
        if (mathParserCarriage.ApartIndex >= mathParserCarriage.MathApart.Count)
            return null;

        string str = mathParserCarriage.MathApart[mathParserCarriage.ApartIndex];
        mathParserCarriage.ApartIndex++;

        // Invariant culture makes '.' the decimal point whatever the system locale.
        if (double.TryParse(str, CultureInfo.InvariantCulture, out double constant))
            return new MathematicalExpression.ConstantExpression
            {
                Constant = constant
            };
        if (MathParserContext.AreNomalMathOpt(str))
        {
            MathematicalExpression.OptExpressionBase optFunc =
                MathematicalFunction.MathOpt.MathOptManager.CreateOptExpression(str);

            // An operator's first operand is the next node read, so in "abs(x)" it is the bracket
            // group.
            MathematicalExpression.MathExpressionBase? subExpress = ReadMathematicalFunction(mathParserCarriage);

            if (subExpress == null)
                throw new ExpressException("运算符后面没有函数");
            else
                optFunc.SubExpression.Add(subExpress);

            if (optFunc is MathematicalExpression.BinocularExpression binocular)
            {
                // Two ReadForward binary nodes in a row, where the second would become the operand
                // of the first, throw here.
                if (binocular.ReadForward)
                {
                    if (subExpress is MathematicalExpression.BinocularExpression subBinocular)
                        if (subBinocular.ReadForward == true)
                            throw new ExpressException("运算符之后不能添加双目运算符");
                }
                else if (!binocular.ReadForward)
                {
                    // Without ReadForward, a second operand is read as its own group, as in
                    // f(a,b). The first operand is the bracket group that ',' closed, holding a,
                    // and this group collects b up to ')'.
                    MathematicalExpression.NormalExpression expression = new();
                    EstablishMathematicalExpression(mathParserCarriage, expression);
                    optFunc.SubExpression.Add(expression);
                }
            }


            return optFunc;
        }

        // A '(' opens a nested group, and EstablishMathematicalExpression consumes the ')' that
        // closes it.
        if (MathParserContext.AreLeftBracket(str[0]))
        {
            MathematicalExpression.NormalExpression bracketExpress = new MathematicalExpression.NormalExpression();
            EstablishMathematicalExpression(mathParserCarriage, bracketExpress);
            return bracketExpress;
        }

        if (str == MathParserContext.Variable)
            return new MathematicalExpression.VariableExpression();

        // ')' and ',' yield null only when read here directly; the group loop normally consumes
        // them first.
        if (str == MathParserContext.RightBracketString)
            return null;
        // Returns the dictionary's own ConstantExpression, so every pi or e in every tree is the
        // same node object.
        if (MathParserContext.ConstantExpression.Keys.Contains(str.ToLower()))
            return MathParserContext.ConstantExpression[str.ToLower()];

        if (str == ",")
        {
            return null;
        }


        // Any other token, such as a malformed number, throws.
        throw new ArgumentException("发现无法识别字符" + str);
    }

    private static void EstablishMathematicalExpression(
        MathParserCourier mathParserCarriage,
        MathematicalExpression.MathExpressionBase math)
    {
        while (mathParserCarriage.ApartIndex < mathParserCarriage.MathApart.Count)
        {
            MathematicalExpression.MathExpressionBase? express = ReadMathematicalFunction(mathParserCarriage);
            if (express != null)
            {
                // A group may not open with a ReadForward binary node.
                if (math.SubExpression.Count == 0)
                    if (express is MathematicalExpression.BinocularExpression { ReadForward: true })
                        throw new ExpressException("函数开始不能添加双目运算符 ");

                // A constant may only start a group: "(x)2" throws here, while in "2+3" the 3 is
                // an operand of '+' and never reaches this check.
                if (express is MathematicalExpression.ConstantExpression)
                    if (math.SubExpression.LastOrDefault() != null)
                        throw new ExpressException("常数表达式必须配合操作符");

                math.SubExpression.Add(express);
            }
            //遇到，）表示结束变量读取，结束当前独立语句
            if (mathParserCarriage.ApartIndex < mathParserCarriage.MathApart.Count)
                if (mathParserCarriage.MathApart[mathParserCarriage.ApartIndex] == ")" ||
                    mathParserCarriage.MathApart[mathParserCarriage.ApartIndex] == ",")
                {
                    // Consuming the delimiter lets the caller resume after it; for f(a,b), the
                    // second operand's group starts right after the ','.
                    mathParserCarriage.ApartIndex++;
                    break;
                }
        }
    }
}
