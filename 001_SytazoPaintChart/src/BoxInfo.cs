namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// These are shared scene-size constants: the fixed box width across bars and the cap on bar
    /// length.
    /// </summary>
    internal class BoxInfo
    {
        /// <summary>
        /// 渲染物体的高度
        /// </summary>
        public const double RenderYValue = 0.8;

        /// <summary>
        /// 渲染物体的最大直径
        /// </summary>
        public const double MaxRenderValue = 2.86;
    }
}
