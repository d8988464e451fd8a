using Brush = Sytazo.Storage.Standard.Brush;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 图表标签的富文本内容
    /// </summary>
    [Sytazo.Storage.SaveInfoContract("ChartText", Description = "图表标签的富文本内容")]
    public class ChartTextSaveInfo : Sytazo.Storage.SaveInfo
    {
        /// <summary>
        /// 标签文字
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Text", Description = "富文本内容")]
        public string Text { get; set; }

        /// <summary>
        /// 文字前景色
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("Foreground", Description = "文字前景色")]
        public Brush? Foreground { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("FontSize", Description = "字体大小")]
        public double FontSize { get; set; }
    }
}
