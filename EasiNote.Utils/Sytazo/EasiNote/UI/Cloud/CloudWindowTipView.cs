/*
 * A member-less interface paired with a member-less implementing class.
 */
namespace Sytazo.EasiNote.UI.Cloud
{
    /// <summary>
    /// 云平台窗口的提示，启动时登记到容器
    /// </summary>
    public interface ICloudWindowTipView
    {
    }

    public class CloudWindowTipView : ICloudWindowTipView
    {
    }
}
