/*
 * Signals unbalanced brackets or bars; ExpressGenerate throws it for unequal '(' and ')' counts,
 * an odd number of '|', or a bar pair crossing a bracket. It derives from ArgumentException, so
 * handlers for that type catch it too.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

public class ParenthesesDoNotMatchException : ArgumentException
{
    public ParenthesesDoNotMatchException() : base("括号不匹配")
    {
    }

    public ParenthesesDoNotMatchException(string? message) : base(message)
    {
    }

    public ParenthesesDoNotMatchException(string? message, Exception? innerException) : base(message, innerException)
    {
    }

    public ParenthesesDoNotMatchException(string? message, string? paramName, Exception? innerException) : base(message,
        paramName, innerException)
    {
    }

    public ParenthesesDoNotMatchException(string? message, string? paramName) : base(message, paramName)
    {
    }

    protected ParenthesesDoNotMatchException(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
