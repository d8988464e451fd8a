using System;

namespace Sytazo.EasiNote.Framework
{
    /// <summary>
    /// Marks a property as a command line option. Options are supplied by the command line user using options name, such as '--option OptionValue'.
    /// </summary>
    public sealed class OptionAttribute : Attribute
    {
        /// <summary>
        /// A option short name.
        /// </summary>
        public char? ShortName { get; }
        /// <summary>
        /// A option long name.
        /// </summary>
        public string LongName { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="OptionAttribute" /> with a long name.
        /// </summary>
        /// <param name="longName">A long name of a command line option.</param>
        public OptionAttribute(string longName)
        {
            // ShortName stays null when only a long name is given.
            LongName = longName;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="OptionAttribute" /> with a short and long name.
        /// </summary>
        /// <param name="shortName">A short name of a command line option.</param>
        /// <param name="longName">A long name of a command line option.</param>
        public OptionAttribute(char shortName, string longName)
        {
            // Lets an option be written either as a single character or by its long name.
            ShortName = shortName;
            LongName = longName;
        }
    }
}
