/*
 * Builds IEqualityComparer<T> instances that compare two values by a key computed from each one.
 * Both factories return the nested comparer, and the one-argument form compares keys with
 * EqualityComparer<V>.Default. Hash codes come from the same key, so values that compare equal
 * also hash alike, which hash-based collections require.
 */
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

public static class Equality<T>
{
    public static IEqualityComparer<T> CreateComparer<V>(Func<T, V> keySelector)
    {
        return new CommonEqualityComparer<V>(keySelector);
    }

    public static IEqualityComparer<T> CreateComparer<V>(Func<T, V> keySelector, IEqualityComparer<V> comparer)
    {
        return new CommonEqualityComparer<V>(keySelector, comparer);
    }


    private class CommonEqualityComparer<V> : IEqualityComparer<T>
    {
        private readonly Func<T, V> _keySelector;
        private readonly IEqualityComparer<V> _comparer;

        public CommonEqualityComparer(Func<T, V> keySelector, IEqualityComparer<V> comparer)
        {
            _keySelector = keySelector;
            _comparer = comparer;
        }

        public CommonEqualityComparer(Func<T, V> keySelector) : this(keySelector, EqualityComparer<V>.Default)
        {
        }

        /// <summary>
        /// x and y may be null, and the key selector receives them unchanged, so the selector must
        /// accept null if nulls are compared.
        /// </summary>
        public bool Equals(T? x, T? y)
        {
            return _comparer.Equals(_keySelector.Invoke(x), _keySelector.Invoke(y));
        }

        public int GetHashCode(T obj)
        {
            return _comparer.GetHashCode(_keySelector.Invoke(obj));
        }
    }
}
