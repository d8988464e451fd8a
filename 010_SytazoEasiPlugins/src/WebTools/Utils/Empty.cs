/*
 * Hands out lazily created, shared empty collections per type argument, so every call with the
 * same types returns the same array, list or dictionary instance. The list and dictionary are
 * mutable types behind read-only interfaces, so casting one back and adding to it changes it for
 * every caller.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.EasiPlugins.WebTools.Utils
{
    /// <summary>
    /// 提供一些常用的空的不可变的集合，不要尝试修改里面的值。
    /// </summary>
    /// <typeparam name="T">集合里待存储的类型。</typeparam>
    public static class Empty<T>
    {
        /// <summary>
        /// 获取空的数组。
        /// </summary>
        public static T[] Array() => EmptyArray.Value;

        /// <summary>
        /// 获取空的只读列表。
        /// </summary>
        public static IReadOnlyList<T> ReadOnlyList() => EmptyList.Value;

        private static readonly Lazy<T[]> EmptyArray = new Lazy<T[]>(() => new T[] { });

        private static readonly Lazy<List<T>> EmptyList = new Lazy<List<T>>(() => new List<T>(0));
    }

    /// <summary>
    /// 提供一些常用的空的不可变的集合，不要尝试修改里面的值。
    /// </summary>
    /// <typeparam name="T">第一个类型。</typeparam>
    /// <typeparam name="U">第二个类型。</typeparam>
    public static class Empty<T, U>
    {
        /// <summary>
        /// 获取空的只读字典。
        /// </summary>
        public static IReadOnlyDictionary<T, U> ReadOnlyDictionary() => EmptyDictionary.Value;

        private static readonly Lazy<Dictionary<T, U>> EmptyDictionary = new Lazy<Dictionary<T, U>>(
            () => new Dictionary<T, U>(0));
    }
}
