/*
 * A button that shows a single icon-font glyph and can switch its cursor to the No cursor to mark
 * itself as not operable.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 浮窗上的麦克风开关按钮
    /// </summary>
    public class MicrophoneSwitchButton : Button
    {
        public MicrophoneSwitchButton()
        {
            Content = "\uE720";
            FontFamily = new FontFamily("Segoe MDL2 Assets");
        }

        /// <summary>
        /// 是否以“不可操作”的光标显示（别的老师的麦克风）
        /// </summary>
        public bool IsShowDisableCursor
        {
            get => Cursor == Cursors.No;
            // False clears the local cursor to null so the inherited default cursor applies again.
            set => Cursor = value ? Cursors.No : null;
        }
    }
}
