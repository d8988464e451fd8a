using System;
using System.Collections.Generic;

namespace Sytazo.Paint.Framework.Settings
{
    /// <summary>
    /// 一个画板的设置：每种设置类型一个实例，第一次取时创建
    /// </summary>
    public sealed class BoardSettingsCollection
    {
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
    }
}
