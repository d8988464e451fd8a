// Stand-in for dotnetCampus.CommandLine (not served here): parses the arguments and fills an
// options object through its [Option] properties.
using System.Globalization;
using System.Reflection;

namespace dotnetCampus.Cli;

/// <summary>
/// The parsed command line: each option name with the value that follows it (an option followed
/// by another option or by nothing has no value).
/// </summary>
public sealed class CommandLine
{
    private readonly List<(string Name, string? Value)> _options = new();

    private CommandLine()
    {
    }

    /// <summary>
    /// Reads <c>-a value</c>, <c>-Address value</c>, <c>--address value</c>, <c>/Address value</c>
    /// and <c>--address=value</c>; arguments that follow no option are ignored.
    /// </summary>
    public static CommandLine Parse(string[] args)
    {
        var commandLine = new CommandLine();
        for (var i = 0; i < args.Length; i++)
        {
            if (!IsOption(args[i]))
            {
                continue;
            }

            var name = args[i].TrimStart('-', '/');
            var equals = name.IndexOf('=');
            if (equals >= 0)
            {
                commandLine._options.Add((name[..equals], name[(equals + 1)..]));
            }
            else if (i + 1 < args.Length && !IsOption(args[i + 1]))
            {
                commandLine._options.Add((name, args[++i]));
            }
            else
            {
                commandLine._options.Add((name, null));
            }
        }

        return commandLine;
    }

    /// <summary>
    /// A new <typeparamref name="T"/> whose [Option] properties hold the given values, converted to
    /// the property's type; a flag without a value sets a bool property to true.
    /// </summary>
    public T As<T>() where T : new()
    {
        var options = new T();
        foreach (var property in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (property.GetCustomAttribute<OptionAttribute>() is not { } option)
            {
                continue;
            }

            foreach (var (name, value) in _options)
            {
                var matches = name.Length == 1
                    ? name[0] == option.ShortName
                    : string.Equals(name, option.LongName, StringComparison.OrdinalIgnoreCase);
                if (matches)
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(options, value == null && type == typeof(bool)
                        ? true
                        : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                }
            }
        }

        return options;
    }

    private static bool IsOption(string arg) =>
        arg.Length > 1 && (arg[0] == '-' || arg[0] == '/') && !double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
}
