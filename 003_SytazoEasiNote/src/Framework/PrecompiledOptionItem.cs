/*
 * Holds one command line option for a target type T: its short and long names, a callback run when
 * the option is seen, and a callback that applies a value string to the T instance; any of the
 * four may be left null.
 */
using System;

namespace Sytazo.EasiNote.Framework
{
    /// <summary>
    /// 由程序集VirtualOptionParser创建的Option信息
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal readonly struct PrecompiledOptionItem<T>
    {
        internal readonly string ShortName;
        internal readonly string LongName;
        internal readonly Action<T> WhenFound;
        internal readonly Action<T, string> AppendValue;
        internal PrecompiledOptionItem(string shortName = null, string longName = null, Action<T> whenFound = null, Action<T, string> appendValue = null)
        {
            ShortName = shortName;
            LongName = longName;
            WhenFound = whenFound;
            AppendValue = appendValue;
        }
    }
}
