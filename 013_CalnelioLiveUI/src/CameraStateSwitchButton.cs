/*
 * A button whose content is one fixed character drawn in a symbol font, set in the constructor.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 浮窗上的摄像头开关按钮
    /// </summary>
    public class CameraStateSwitchButton : Button
    {
        public CameraStateSwitchButton()
        {
            Content = "\uE714";
            FontFamily = new FontFamily("Segoe MDL2 Assets");
        }
    }
}
