// Stand-in for the sign-in service's cached credentials (see AccountLoginFactory).
namespace Sytazo.EasiNote.Account.Auth.Authenticators
{
    /// <summary>
    /// 用本地缓存的凭据登录
    /// </summary>
    public interface ICacheAuthenticator
    {
    }

    public class CloudCacheAuthenticator : ICacheAuthenticator
    {
        /// <summary>
        /// 用上一次 Cloud 登录缓存的凭据
        /// </summary>
        public static CloudCacheAuthenticator EarlierCloudCacheAuthenticator { get; } = new CloudCacheAuthenticator();
    }

    /// <summary>
    /// Shell 用 Cloud 已登录的凭据
    /// </summary>
    public class ShellCacheAuthenticator : ICacheAuthenticator
    {
    }
}
