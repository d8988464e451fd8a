using System.Windows.Media;

namespace Sytazo.Paint.Settings
{
    /// <summary>
    /// 画板上书写的墨迹
    /// </summary>
    public partial class InkBoardSettings
    {
        /// <summary>
        /// 黑板上的白色墨迹
        /// </summary>
        public static readonly Color DefaultWhiteColor = Colors.White;

        public Color InkColor { get; set; } = Colors.Red;

        /// <summary>
        /// 笔迹的粗细（页面坐标）
        /// </summary>
        public double InkThickness { get; set; } = 4;

        /// <summary>
        /// 笔迹粗细的倍数
        /// </summary>
        public double InkScale { get; set; } = 1;

        /// <summary>
        /// 为 true 时不按压感改变笔迹的粗细
        /// </summary>
        public bool IgnorePressure { get; set; }
    }
}
