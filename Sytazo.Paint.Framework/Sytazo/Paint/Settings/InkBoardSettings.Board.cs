/*
 * Ties a settings object to its board and copies color, thickness and scale from another instance.
 * Board and IgnorePressure stay as they were, so the board keeps its own object.
 */
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Settings
{
    public partial class InkBoardSettings
    {
        /// <summary>
        /// 这份设置所属的画板
        /// </summary>
        public Board? Board { get; set; }

        /// <summary>
        /// 取 <paramref name="settings"/> 的墨迹颜色、粗细和倍数，本对象保持是画板正在用的那份设置
        /// </summary>
        public void SetBoardSettingsFrom(InkBoardSettings settings)
        {
            InkColor = settings.InkColor;
            InkThickness = settings.InkThickness;
            InkScale = settings.InkScale;
        }
    }
}
