using Sytazo.Paint.Framework;
using Sytazo.Paint.Inks;

namespace Sytazo.Paint.Shell
{
    /// <summary>
    /// 页面上的一段文字
    /// </summary>
    public class TextBlockElement : Element
    {
    }

    /// <summary>
    /// 墨迹识别的笔：书写和 <see cref="SoftPenMode"/> 相同。手写识别引擎在这里不可得，笔迹保留为墨迹
    /// </summary>
    public class InkRecognizationMode : SoftPenMode
    {
    }

    /// <summary>
    /// 也擦去碰到的文字（<see cref="TextBlockElement"/>）的橡皮
    /// </summary>
    public class EraserModeWithTextElementErasing : EraserMode
    {
        protected override bool CanEraseWhole(Element element) => element is TextBlockElement;
    }
}
