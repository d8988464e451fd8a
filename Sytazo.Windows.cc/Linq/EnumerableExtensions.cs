using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// 对每个元素执行 <paramref name="action"/>。遍历的是一份副本，所以 action 可以修改原集合
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (action == null) throw new ArgumentNullException(nameof(action));
            foreach (var item in source.ToList())
            {
                action(item);
            }
        }
    }
}
