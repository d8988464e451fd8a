/*
 * Turns raw arguments into named options and positional values, then binds them onto an object's
 * attributed properties. Parse is the only way to get an instance. It walks the arguments once,
 * sending each plain argument to the most recently seen option or, before any option, to the
 * positional list. As<T> then visits every instance property of T, picks the values named by its
 * attribute, and lets Convert shape them into a bool, a string or a list of strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sytazo.Cli
{
    /// <summary>
    /// 解析后的命令行。以 "-" 开头的参数是选项，其后不以 "-" 开头的参数都是这个选项的值；
    /// 第一个选项之前的参数是位置值
    /// </summary>
    public sealed class CommandLine
    {
        private readonly Dictionary<string, List<string>> _options = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _values = new List<string>();

        private CommandLine()
        {
        }

        public static CommandLine Parse(string[] args)
        {
            var commandLine = new CommandLine();
            List<string>? current = null;
            foreach (var arg in args)
            {
                // Length > 1 keeps a lone "-" as a value. Anything else that starts with a dash is
                // an option, including "-5", and "--" becomes an option with an empty name.
                if (arg.Length > 1 && arg[0] == '-')
                {
                    // TrimStart removes every leading dash, so "--out" and "-out" share the key
                    // "out".
                    var name = arg.TrimStart('-');
                    // A repeated option reuses its list: "-a 1 -b -a 2" gives a the values 1 and
                    // 2, and gives b none.
                    if (!commandLine._options.TryGetValue(name, out current))
                    {
                        current = new List<string>();
                        commandLine._options[name] = current;
                    }
                }
                else
                {
                    (current ?? commandLine._values).Add(arg);
                }
            }

            return commandLine;
        }

        /// <summary>
        /// 把命令行写入一个新的 <typeparamref name="T"/>：带 <see cref="OptionAttribute"/> 或 <see cref="ValueAttribute"/> 的属性，
        /// 类型可以是 string、bool 或字符串集合。bool 选项不带值时为 true
        /// </summary>
        public T As<T>() where T : new()
        {
            var result = new T();
            // Non-public instance properties are bound too. A matched property needs a set
            // accessor, because PropertyInfo.SetValue throws ArgumentException without one.
            foreach (var property in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                List<string>? values = null;
                // If a property carries both attributes, OptionAttribute wins.
                if (property.GetCustomAttribute<OptionAttribute>() is { } option)
                {
                    // An absent option leaves values null and the property at its initial value.
                    // An option given with no values yields an empty list.
                    _options.TryGetValue(option.LongName, out values);
                }
                else if (property.GetCustomAttribute<ValueAttribute>() is { } value && value.Index < _values.Count)
                {
                    // Only a single positional value is bound. An index at or past the count skips
                    // the property, but a negative index passes the test and makes the indexer
                    // throw.
                    values = new List<string> { _values[value.Index] };
                }

                if (values != null)
                {
                    property.SetValue(result, Convert(values, property.PropertyType));
                }
            }

            return result;
        }

        private static object? Convert(List<string> values, Type type)
        {
            var first = values.FirstOrDefault();
            if (type == typeof(bool))
            {
                // A bool option is true when it has no value or a value that is not a bool, and
                // false only for a parsable false: "-v false" gives false, while "-v" or "-v yes"
                // gives true.
                return first == null || !bool.TryParse(first, out var flag) || flag;
            }

            if (type == typeof(string))
            {
                // Only the first value is kept; an option with no values gives null.
                return first;
            }

            // Every other property type receives a fresh List<string>, so the property must accept
            // one, such as IEnumerable<string> or IList<string>. An int property would make
            // SetValue throw.
            return values.ToList();
        }
    }
}
