namespace Sytazo.Paint.Features.Settings
{
    /// <summary>
    /// 漫游手势：多个触摸点一起移动时平移页面内容
    /// </summary>
    public class ManipulationGestureSettings
    {
        public bool IsEnabled { get; set; } = true;
    }

    /// <summary>
    /// 选择框
    /// </summary>
    public class SelectionBoxBoardSetting
    {
        /// <summary>
        /// 是否可以用手势缩放、旋转选中的元素
        /// </summary>
        public bool EnableManipulation { get; set; } = true;
    }
}
