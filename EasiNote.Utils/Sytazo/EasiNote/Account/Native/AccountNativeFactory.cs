/*
 * Exposes the cached login token from the app configuration. When the configuration lookup throws
 * InvalidOperationException, it returns null instead.
 */
using System;

namespace Sytazo.EasiNote.Account.Native
{
    /// <summary>
    /// 本机保存的账户信息
    /// </summary>
    public static class AccountNativeFactory
    {
        /// <summary>
        /// 程序配置中缓存的账户；配置尚未登记时为 null
        /// </summary>
        public static AccountConfiguration? AccountConfiguration
        {
            get
            {
                try
                {
                    // Every read asks EN.AppConfigs again, with no caching here.
                    return EN.AppConfigs.Of<AccountConfiguration>();
                }
                catch (InvalidOperationException)
                {
                    // Only InvalidOperationException is turned into null; any other exception
                    // reaches the caller.
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// 缓存的登录凭据，用于下次启动时自动登录
    /// </summary>
    public class AccountConfiguration : Sytazo.Configurations.Configuration
    {
        /// <summary>
        /// ClearConfiguration writes null under the key Token, which clears this value.
        /// </summary>
        public string Token
        {
            get => GetString();
            set => SetValue(value);
        }

        /// <summary>
        /// 清除缓存的凭据，下次启动不再自动登录
        /// </summary>
        public void ClearConfiguration() => SetValue((string) null!, nameof(Token));
    }
}
