/*
 * Exposes one shared provider for third-party account details, whose only query returns an empty
 * user Id, so callers always see no third-party account.
 */
namespace Sytazo.EasiNote.Account.Extra.ThirdAccount
{
    /// <summary>
    /// 第三方平台账号的信息
    /// </summary>
    public static class ThirdAccountInfoFactory
    {
        /// <summary>
        /// Created once when the class initializes; every caller gets this same instance.
        /// </summary>
        public static ThirdAccountInfoProvider Provider { get; } = new ThirdAccountInfoProvider();
    }

    /// <summary>
    /// 第三方平台账号的信息。第三方账号经登录服务绑定，登录服务不在此仓库中（登录不会成功）：没有第三方账号
    /// </summary>
    public class ThirdAccountInfoProvider
    {
        /// <summary>
        /// 当前用户在第三方平台的用户 Id；没有第三方账号时为空字符串
        /// </summary>
        public string GetThirdUserId() => string.Empty;
    }
}
