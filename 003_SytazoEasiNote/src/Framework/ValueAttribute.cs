using System;

namespace Sytazo.EasiNote.Framework
{
    /// <summary>
    /// Marks a property that values not associated with any option.
    /// </summary>
    public sealed class ValueAttribute : Attribute
    {
        /// <summary>
        /// The value index position.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Initializes a new instance of the ValueAttribute class with index of value position.
        /// </summary>
        /// <param name="index">The index position.</param>
        public ValueAttribute(int index)
        {
            // Index is the position among arguments that belong to no option.
            Index = index;
        }
    }
}
