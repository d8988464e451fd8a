/*
 * Event data carrying the old and the new value of a change; both are set only through the
 * constructor.
 */
using System;

namespace Sytazo.Windows.FuncDraw
{
	public class ValueChangeEventArgs<T> : EventArgs
	{
		public ValueChangeEventArgs(T oldValue, T newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public T OldValue { get; private set; }
		public T NewValue { get; private set; }
	}
}
