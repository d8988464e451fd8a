/*
 * An empty interface and a matching empty class; neither declares members.
 */
namespace Sytazo.EasiNote.UI.Cloud
{
    /// <summary>
    /// 云平台的界面，启动时登记到容器
    /// </summary>
    public interface ICloudUIProvider
    {
    }

    public class CloudUIProvider : ICloudUIProvider
    {
    }
}
