#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Read by the compiler: each byte is 0 for oblivious, 1 for not annotated and 2 for annotated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Initializes the attribute with a single non-default byte value.
        /// </summary>
        public NullableAttribute(byte b)
        {
            // A single byte applies one state to the whole type, including its type arguments.
            NullableFlags = new byte[] { b };
        }

        /// <summary>
        /// Initializes the attribute with an array of non-default byte values.
        /// This ctor will typically be used when the first value matches the most
        /// common value in the set of bytes.
        /// </summary>
        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }

    /// <summary>
    /// Sets the default nullable state for members inside, so those members need no
    /// NullableAttribute of their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        /// <summary>
        /// Initializes the attribute with the specified non-default byte value.
        /// </summary>
        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }

    /// <summary>
    /// Records which ref safety rules the module was compiled under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        /// <summary>
        /// Initializes the attribute with the specified version.
        /// </summary>
        public RefSafetyRulesAttribute(int version)
        {
            this.Version = version;
        }
    }
}
