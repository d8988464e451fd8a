namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 批注笔的属性
    /// </summary>
    public class InkAttributesInfo
    {
        /// <summary>
        /// 颜色，如 "#FFFF0000"
        /// </summary>
        public string Color { get; set; } = "";

        public int Width { get; set; }
    }
}
