/*
 * Key handling is split into press and release, and each has a preview callback and a non-preview
 * callback.
 */
using System.Windows.Input;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 选中时接收页面上的按键的元素，由 <see cref="Slide"/> 调用
    /// </summary>
    public interface ISelectionKeyboardSensitive
    {
        void OnKeyPress(KeyEventArgs e);

        void OnPreviewKeyPress(KeyEventArgs e);

        void OnKeyRelease(KeyEventArgs e);

        void OnPreviewKeyRelease(KeyEventArgs e);
    }
}
