/*
 * An in-memory, case-sensitive map from full keys to strings, guarded by one lock. Every write
 * updates the map and then calls OnChanged while still holding that lock, which is where
 * FileConfigurationRepo writes its file, so reads and writes happen in one order. The async
 * methods complete synchronously. CreateAppConfigurator hands out typed Configuration objects that
 * all share this repository.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sytazo.Configurations.Core
{
    /// <summary>
    /// 配置值的仓库：键到字符串值。此类只存在内存中，<see cref="FileConfigurationRepo"/> 把它存到文件
    /// </summary>
    public class ConfigurationRepo
    {
        /// <summary>
        /// Protected so that subclasses can take the same lock when they save or reload.
        /// </summary>
        protected readonly object Locker = new object();
        /// <summary>
        /// Comparison is ordinal: "Pen.Width" and "pen.width" are different keys.
        /// </summary>
        protected readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// 获取配置值；不存在时为 null
        /// </summary>
        public string GetValue(string key)
        {
            lock (Locker)
            {
                return Values.TryGetValue(key, out var value) ? value : null;
            }
        }

        /// <summary>
        /// 设置配置值；null 删除该配置项
        /// </summary>
        public void SetValue(string key, string value)
        {
            lock (Locker)
            {
                // Removing a key that is not there still runs OnChanged.
                if (value == null) Values.Remove(key);
                else Values[key] = value;
                // The map is already changed when OnChanged runs, so if it throws, the new value
                // stays in memory and the exception reaches the caller.
                OnChanged();
            }
        }

        /// <summary>
        /// 创建读写此仓库的 <see cref="IAppConfigurator"/>
        /// </summary>
        /// <summary>
        /// 读取 <paramref name="key"/> 的值；没有时为 <paramref name="defaultValue"/>
        /// </summary>
        public Task<string> TryReadAsync(string key, string defaultValue) => Task.FromResult(GetValue(key) ?? defaultValue);

        /// <summary>
        /// 写入 <paramref name="key"/> 的值；为 null 时删除
        /// </summary>
        public Task WriteAsync(string key, string? value)
        {
            // The null-forgiving operator only quiets nullable analysis; null still deletes the
            // key.
            SetValue(key, value!);
            return Task.CompletedTask;
        }

        public IAppConfigurator CreateAppConfigurator() => new AppConfigurator(this);

        /// <summary>
        /// 值改变之后、仍在锁内时调用
        /// </summary>
        protected virtual void OnChanged()
        {
        }

        private sealed class AppConfigurator : IAppConfigurator
        {
            private readonly ConfigurationRepo _repo;

            public AppConfigurator(ConfigurationRepo repo) => _repo = repo;

            /// <summary>
            /// Each call builds a new T pointed at this repository, so values written through one
            /// instance are seen by every other.
            /// </summary>
            public T Of<T>() where T : Configuration, new() => new T { Repo = _repo };
        }
    }
}
