/*
 * Turns expression text into something callable through the parser: a plain x-to-y delegate, or an
 * ExpressionCreator wrapping the parsed expression. Both return null when parsing fails with an
 * expression error, unmatched parentheses or an ArgumentException, and let every other exception
 * propagate.
 */
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;
using System;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

namespace Sytazo.Windows.FuncDraw
{
    public static class FuncCreator
    {
        public static Func<double, double> CreateFunction(string inputExpress)
        {
            try
            {
                // The parsed expression's CalculateByVariable method becomes the delegate, so each
                // call evaluates the expression for the x it is given.
                return MathParser.Parser(inputExpress).CalculateByVariable;
            }
            catch (Exception e) when(e is ExpressException or ParenthesesDoNotMatchException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static ExpressionCreator CreateExpression(string inputExpress)
        {
          
            try
            {
                return new ExpressionCreator(MathParser.Parser(inputExpress));
            }
            catch (Exception e)  when(e is ExpressException or ParenthesesDoNotMatchException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
