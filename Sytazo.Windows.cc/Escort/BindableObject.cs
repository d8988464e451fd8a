/*
 * Gives bindable objects a base whose SetValue helper writes a backing field and raises
 * PropertyChanged only when the stored value actually changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Sytazo.Escort
{
    /// <summary>
    /// 属性改变时发出 <see cref="PropertyChanged"/> 的对象，供界面绑定
    /// </summary>
    public abstract class BindableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// 把 <paramref name="value"/> 存入 <paramref name="field"/>；值改变时通知属性改变并返回 true
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            // Equality uses the type's default comparer, so setting an equal value raises no event
            // and returns false.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            // The field is assigned first so handlers read the new value; the property name comes
            // from the calling setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
