/*
 * Passes a value from before and after a change to event handlers; both are set once in the
 * constructor.
 */
using System;

namespace Sytazo.Windows
{
    /// <summary>
    /// 值改变前后的值
    /// </summary>
    public class ValueChangeEventArgs<T> : EventArgs
    {
        public ValueChangeEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
