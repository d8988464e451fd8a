// Stand-in for dotnetCampus.CommandLine (not served here): marks a property as a command-line option.
namespace dotnetCampus.Cli;

/// <summary>
/// The property takes the value of the option <c>-x</c> (short name) or <c>-Name</c>, <c>--name</c>,
/// <c>/Name</c> (long name, any case).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class OptionAttribute : Attribute
{
    public OptionAttribute(char shortName, string longName)
    {
        ShortName = shortName;
        LongName = longName;
    }

    public char ShortName { get; }

    public string LongName { get; }
}
