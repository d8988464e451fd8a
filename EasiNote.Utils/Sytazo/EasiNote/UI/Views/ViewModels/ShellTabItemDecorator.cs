namespace Sytazo.EasiNote.UI.Views.ViewModels
{
    /// <summary>
    /// Shell 在 Cloud 的标签窗口中的一项
    /// </summary>
    public class ShellTabItemDecorator : IShellTabItem
    {
        /// <summary>
        /// 此版本总有标签窗口
        /// </summary>
        public bool GetIsAvailable() => true;

        public bool IsVisible { get; set; } = true;

        public bool IsActivityWhenCreated { get; set; }
    }
}
