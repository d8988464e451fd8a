using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Escort
{
    /// <summary>
    /// 程序的视图模型：登记过的视图模型类型各有一个实例，第一次获取时创建
    /// </summary>
    public class ViewModelProvider
    {
        private readonly HashSet<Type> _viewModels;
        private readonly ConcurrentDictionary<Type, object> _instances = new ConcurrentDictionary<Type, object>();

        /// <param name="viewModels">视图模型的类型</param>
        /// <param name="views">使用这些视图模型的视图的类型</param>
        public ViewModelProvider(IEnumerable<Type> viewModels, IEnumerable<Type> views)
        {
            _viewModels = viewModels.ToHashSet();
            Views = views.ToList();
        }

        /// <summary>
        /// 程序当前的视图模型
        /// </summary>
        public static ViewModelProvider? Current { get; set; }

        /// <summary>
        /// 使用这些视图模型的视图
        /// </summary>
        public IReadOnlyList<Type> Views { get; }

        /// <summary>
        /// <typeparamref name="T"/> 的实例；没有登记这个类型时为 null
        /// </summary>
        public T? Get<T>() where T : class =>
            _viewModels.Contains(typeof(T)) ? (T) _instances.GetOrAdd(typeof(T), t => Activator.CreateInstance(t)!) : null;
    }
}
