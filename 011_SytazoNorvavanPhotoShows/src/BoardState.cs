namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示画板所在的模式
    /// </summary>
    public enum BoardState
    {
        /// <summary>
        /// 看图片
        /// </summary>
        Photo,

        /// <summary>
        /// 批注
        /// </summary>
        Writing,
    }
}
