using System;

namespace Sytazo
{
    /// <summary>
    /// 字符串的常用判断
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string? value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNotNullOrWhiteSpace(this string? value) => !string.IsNullOrWhiteSpace(value);

        public static bool IsEqualIgnoreCase(this string? value, string? other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }
}
