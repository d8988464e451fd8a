/*
 * Keeps the lock flag in a plain field. Only when the value really changes does it tell the
 * element itself, if it implements IExtensionPropertySensitive, passing the old value as the
 * negation of the new one.
 */
using Sytazo.Windows;

namespace Sytazo.Paint.Framework
{
    public partial class Element
    {
        private bool _isLocked;

        /// <summary>
        /// 是否锁定；改变时告诉实现了 <see cref="IExtensionPropertySensitive"/> 的元素
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            set
            {
                if (_isLocked == value) return;
                _isLocked = value;
                (this as IExtensionPropertySensitive)?.IsLockedPropertyChanged(new ValueChangeEventArgs<bool>(!value, value));
            }
        }
    }
}
