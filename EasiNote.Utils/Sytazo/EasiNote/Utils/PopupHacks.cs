using System.Reflection;
using System.Windows;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 弹出窗口的修正
    /// </summary>
    public static class PopupHacks
    {
        /// <summary>
        /// 平板（惯用右手）设置会让菜单与弹出框向左展开；关掉系统的这个对齐，让弹出框总在原位置展开
        /// </summary>
        public static void DisableSystemMenuPopupAlignment()
        {
            if (SystemParameters.MenuDropAlignment)
            {
                // Sets the private cached field by reflection. If the field is not found, the call
                // does nothing.
                typeof(SystemParameters).GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, false);
            }
        }
    }
}
