using Sytazo.EasiNote.Business.ClipboardModules;

namespace Sytazo.EasiNote.Extensions.Copyright.Clipboard
{
    /// <summary>
    /// 有版权保护的元素不能复制
    /// </summary>
    public class CopyrightClipboardFilter : IClipboardFilter
    {
    }
}
