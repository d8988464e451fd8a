namespace Sytazo.EasiNote
{
    /// <summary>
    /// 授课工具栏的入口
    /// </summary>
    public class DisplayToolBarItem : UIItem
    {
        /// <summary>
        /// 图标（几何图形）的资源键
        /// </summary>
        public string? IconKey { get; set; }
    }
}
