namespace Sytazo.EasiNote.Account.AccountServices
{
    /// <summary>
    /// 当前账号的信息
    /// </summary>
    public static class AccountInfo
    {
        /// <summary>
        /// 当前登录用户的资源 Id；未登录或账号尚未设置时为 null 或空
        /// </summary>
        public static string? UserResourceId => EN.Account?.CurrentUserResourceId;

        /// <summary>
        /// 当前用户的账号 Id；未登录时为空
        /// </summary>
        public static string? AccountId => EN.Account?.CurrentUserResourceId;

        /// <summary>
        /// 当前用户绑定的手机号：登录服务不在此，没有
        /// </summary>
        public static string? PhoneNumber => null;
    }
}
