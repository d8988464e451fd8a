/*
 * Hands out increasing decimal ID strings from one shared static counter, starting at "1".
 */
using System;

namespace Sytazo.Windows.FuncDraw;

public static class GenerateId
	{
		private static ulong count = 0;

		public static string Generate()
		{
			count++;
			if (count == UInt64.MaxValue)
			count = 0;
			return count.ToString(); 
		}
	}
