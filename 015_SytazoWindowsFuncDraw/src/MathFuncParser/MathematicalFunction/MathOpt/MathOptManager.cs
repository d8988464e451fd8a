/*
 * The static constructor builds, once per process, a registry of every type in this assembly
 * marked with CreateMathOpt. Each type is created by its full name and cast to MathOptBase. Lookup
 * matches a token exactly against OptExpression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt
{
    internal static class MathOptManager
    {
        public static IReadOnlyCollection<MathOptBase> MathOpts => mathOpts;

        public static OptExpressionBase CreateOptExpression(string opt)
        {
            // The first registered operator with an equal token wins, in reflection order. An
            // unknown token returns null rather than throwing, and each match builds a new node
            // through GetExecuteOpt.
            return MathOpts.FirstOrDefault(temp => temp.OptExpression == opt)?.GetExecuteOpt();
        }

        static MathOptManager()
        {
            List<MathOptBase> optList = new List<MathOptBase>();
            // The list is published before it is filled, and readers see it only through the
            // read-only interface.
            mathOpts = optList;
            Type[] types;
            try
            {
                types = Assembly.GetExecutingAssembly().GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Where the WPF types of this assembly cannot load, the operators still can.
                types = e.Types.Where(temp => temp != null).ToArray();
            }
            var methodlist = types.Where(temp => temp.GetCustomAttribute<CreateMathOptAttribute>() != null);
            foreach (var type in methodlist)
            {
                optList.Add((MathOptBase) type.Assembly.CreateInstance(type.FullName));
            }
        }

        private static readonly IReadOnlyCollection<MathOptBase> mathOpts;
    }
}
