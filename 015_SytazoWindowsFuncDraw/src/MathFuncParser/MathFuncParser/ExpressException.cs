/*
 * Signals a faulty expression as an ArgumentException, so handlers for ArgumentException also
 * catch it. The parameterless constructor supplies a fixed default message, the others pass
 * message, parameter name and inner exception straight to the base, and the protected one restores
 * the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser
{
    public class ExpressException : ArgumentException
    {
        public ExpressException() : base(@"表达式错误")
        {
        }

        public ExpressException(string message) : base(message)
        {
        }

        public ExpressException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ExpressException(string message, string paramName, Exception innerException) : base(message, paramName,
            innerException)
        {
        }

        public ExpressException(string message, string paramName) : base(message, paramName)
        {
        }

        protected ExpressException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
