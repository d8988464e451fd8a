/*
 * Base for operator definitions. Each subclass fixes its token in the constructor and builds its
 * parse node in GetExecuteOpt, while ToMethodName derives from the subclass name which
 * MathOptHelper method to bind. The debugger display and ToString both show the token.
 */
using System;
using System.Diagnostics;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    [DebuggerDisplay("{OptExpression}")]
    internal abstract class MathOptBase
    {
        public abstract OptExpressionBase GetExecuteOpt();

        private string _optExpression;

        public string OptExpression
        {
            get => _optExpression;
            set => _optExpression = value;
        }

        private int _countIntrodece = 1;

        public int CountIntrodece
        {
            get => _countIntrodece;
            set => _countIntrodece = value;
        }

        protected MathOptBase(string opt)
        {
            OptExpression = opt;
        }

        public override string ToString()
        {
            return OptExpression;
        }

        /// <summary>
        /// The "MathOpt" suffix is tried before "Opt". "AcosMathOpt" gives "Acos", whereas testing
        /// "Opt" first would leave "AcosMath" and the reflection lookup would find nothing. "LnOpt"
        /// gives "Ln", and a name ending in neither suffix throws ArgumentException.
        /// </summary>
        protected static string ToMethodName(string s)
        {
            string name;
            if (s.EndsWith(MathOptBaseClassEnd))
            {
                name = s.Substring(0, s.Length - MathOptBaseClassEnd.Length);
            }
            else if (s.EndsWith(MathOptClassEnd))
            {
                name = s.Substring(0, s.Length - MathOptClassEnd.Length);
            }
            else
            {
                throw new ArgumentException(s + "不是有效的MathOptBase派生类类型名");
            }

            return name;
        }

        private const string MathOptBaseClassEnd = "MathOpt";
        private const string MathOptClassEnd = "Opt";
    }
}
