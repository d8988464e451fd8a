/*
 * Element.IsLocked calls IsLockedPropertyChanged on the element itself, and only when the value
 * actually changes.
 */
using Sytazo.Windows;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 需要知道自己的扩展属性（如 <see cref="Element.IsLocked"/>）改变的元素
    /// </summary>
    public interface IExtensionPropertySensitive
    {
        void IsLockedPropertyChanged(ValueChangeEventArgs<bool> args);
    }
}
