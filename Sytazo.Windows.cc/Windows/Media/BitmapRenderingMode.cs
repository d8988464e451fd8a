namespace Sytazo.Windows.Media
{
    /// <summary>
    /// <see cref="FlexibleImage"/> 按多大解码位图
    /// </summary>
    public enum BitmapRenderingMode
    {
        /// <summary>
        /// 按原图的大小
        /// </summary>
        Normal,

        /// <summary>
        /// 不在显示的可视树上（如只画进缩略图）时按 <see cref="FlexibleImage.GetOutOfTreeSize"/> 的大小，显示时按原图的大小
        /// </summary>
        OutOfTreeResizing,
    }
}
