/*
 * A member-less interface plus an empty implementing class.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 单点登录，启动时登记到容器
    /// </summary>
    public interface ISsoProvider
    {
    }

    public class SsoProvider : ISsoProvider
    {
    }
}
