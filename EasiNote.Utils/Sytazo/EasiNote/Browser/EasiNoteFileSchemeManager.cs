/*
 * Declares an interface and a class implementing it; neither defines any members.
 */
namespace Sytazo.EasiNote.Browser
{
    /// <summary>
    /// 网页中程序自有协议（打开课件等）的处理，启动时登记到容器
    /// </summary>
    public interface IEasiNoteFileSchemeManager
    {
    }

    public class EasiNoteFileSchemeManager : IEasiNoteFileSchemeManager
    {
    }
}
