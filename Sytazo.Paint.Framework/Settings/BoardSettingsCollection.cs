/*
 * Keeps one settings object per settings type for a board. Get<T> creates an instance on first
 * request and returns that same one afterwards. UpdateBoardSettings copies the public properties
 * of another collection's objects onto objects of the same type here, creating any it lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sytazo.Paint.Framework.Settings
{
    /// <summary>
    /// 一个画板的设置：每种设置类型一个实例，第一次取时创建
    /// </summary>
    public sealed class BoardSettingsCollection
    {
        /// <summary>
        /// The key is the exact settings type, and each value is an instance of its key, so the
        /// cast in Get&lt;T&gt; cannot fail.
        /// </summary>
        private readonly Dictionary<Type, object> _settings = new Dictionary<Type, object>();

        public T Get<T>() where T : class, new()
        {
            if (!_settings.TryGetValue(typeof(T), out var settings))
            {
                settings = new T();
                _settings[typeof(T)] = settings;
            }

            return (T)settings;
        }

        /// <summary>
        /// 把 <paramref name="source"/> 中每种设置的可写属性复制到本画板的同类设置
        /// </summary>
        public void UpdateBoardSettings(BoardSettingsCollection source)
        {
            foreach (var (type, settings) in source._settings)
            {
                if (!_settings.TryGetValue(type, out var target))
                {
                    // Every key got here through Get<T>, whose new() constraint requires a
                    // parameterless constructor, or through this same copy.
                    target = Activator.CreateInstance(type)!;
                    _settings[type] = target;
                }

                // Indexers and read-only or write-only properties are skipped.
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                {
                    property.SetValue(target, property.GetValue(settings));
                }
            }
        }
    }
}
