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
    }
}
