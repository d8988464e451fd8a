using System.Windows.Controls;

namespace Sytazo.EasiUI.Controls
{
    /// <summary>
    /// 带阴影的容器，外观由主题中以此类型为键的样式决定
    /// </summary>
    public class ShadowContainer : ContentControl
    {
    }
}
