/*
 * Declares an empty marker interface and an empty class implementing it.
 */
namespace Sytazo.EasiNote.Browser
{
    /// <summary>
    /// 网页在新标签中打开，启动时登记到容器
    /// </summary>
    public interface IBrowserNewTabSupport
    {
    }

    public class BrowserNewTabSupport : IBrowserNewTabSupport
    {
    }
}
