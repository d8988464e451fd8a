/*
 * Maps each type to a factory and a one-shot registration signal. Set stores the factory and
 * completes the signal. Get calls the stored factory on every request and throws if there is none.
 * GetAsync first awaits the signal, so a caller may ask before the type is registered and resumes
 * once it is. Replacing a factory later changes what Get returns, while the signal stays
 * completed. Lookup is by exact type: a factory set for a derived type is not found when asking
 * for its base.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Sytazo.Composition
{
    /// <summary>
    /// 程序的服务容器：按类型登记创建方法，<see cref="Get{T}"/> 每次调用登记的方法
    /// </summary>
    public class Container
    {
        private readonly ConcurrentDictionary<Type, Func<object>> _factories = new ConcurrentDictionary<Type, Func<object>>();
        private readonly ConcurrentDictionary<Type, TaskCompletionSource<bool>> _registered = new ConcurrentDictionary<Type, TaskCompletionSource<bool>>();

        /// <summary>
        /// 当前程序使用的容器
        /// </summary>
        public static Container Current { get; set; } = new Container();

        /// <summary>
        /// 登记 <typeparamref name="T"/> 的创建方法，替换之前的登记。每次获取都会调用它
        /// </summary>
        public void Set<T>(Func<T> factory)
        {
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            // Wrapping into Func<object> lets one dictionary hold every type; value types are
            // boxed here and unboxed by the cast in Get.
            _factories[typeof(T)] = () => factory();
            // TrySetResult makes a second Set for the same type harmless. If no one has waited
            // yet, GetRegistration creates the signal already completed, so a later GetAsync does
            // not wait.
            GetRegistration(typeof(T)).TrySetResult(true);
        }

        /// <summary>
        /// 登记 <typeparamref name="T"/> 为单例：第一次获取时创建，之后都返回同一个实例
        /// </summary>
        public void LazySet<T>() where T : new()
        {
            // The Lazy<T> default is thread-safe, so concurrent first calls to Get still create a
            // single instance, which every later call returns.
            var instance = new Lazy<T>(() => new T());
            Set(() => instance.Value);
        }

        /// <summary>
        /// 获取 <typeparamref name="T"/>；没有登记时抛出 <see cref="InvalidOperationException"/>
        /// </summary>
        public T Get<T>()
        {
            if (!_factories.TryGetValue(typeof(T), out var factory))
            {
                throw new InvalidOperationException($"No {typeof(T).FullName} is registered in the container.");
            }

            // The cast cannot fail, because only Set<T> writes under typeof(T).
            return (T) factory();
        }

        /// <summary>
        /// 等到 <typeparamref name="T"/> 登记之后获取它
        /// </summary>
        public async Task<T> GetAsync<T>()
        {
            // ConfigureAwait(false) lets the rest run on a pool thread instead of the caller's
            // context. RunContinuationsAsynchronously keeps that continuation off the thread that
            // calls Set.
            await GetRegistration(typeof(T)).Task.ConfigureAwait(false);
            return Get<T>();
        }

        /// <summary>
        /// GetOrAdd may build more than one TaskCompletionSource in a race, but only one is stored
        /// and handed to every caller, so the waiters and Set share it.
        /// </summary>
        private TaskCompletionSource<bool> GetRegistration(Type type) =>
            _registered.GetOrAdd(type, _ => new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously));
    }
}
