/*
 * An empty interface with an empty implementation; neither declares any members.
 */
namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// “关于”界面，启动时登记到容器
    /// </summary>
    public interface IAboutUIProvider
    {
    }

    public class AboutUIProvider : IAboutUIProvider
    {
    }
}
