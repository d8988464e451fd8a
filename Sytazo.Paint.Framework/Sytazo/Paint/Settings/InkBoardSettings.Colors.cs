using System.Windows.Media;

namespace Sytazo.Paint.Settings
{
    public partial class InkBoardSettings
    {
        /// <summary>
        /// 授课工具栏的笔的默认颜色
        /// </summary>
        public static readonly Color DefaultRedColor = Color.FromRgb(0xE5, 0x39, 0x35);
    }
}
