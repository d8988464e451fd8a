/*
 * Keeps extension objects in insertion order and looks them up by type. Duplicates are allowed,
 * and a lookup returns the earliest added object assignable to T, including subclasses and
 * implementers.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 附加在元素上的扩展对象，按类型取得
    /// </summary>
    public class ElementExtensionCollection
    {
        private readonly List<object> _extensions = new List<object>();

        public void Add(object extension) => _extensions.Add(extension);

        /// <summary>
        /// 第一个 <typeparamref name="T"/> 类型的扩展；没有时为 null
        /// </summary>
        public T? GetExtension<T>() where T : class => _extensions.OfType<T>().FirstOrDefault();
    }
}
