namespace Sytazo.EasiNote.Account.Datum
{
    /// <summary>
    /// 当前登录账号的信息
    /// </summary>
    public interface IAccountCurrentInfo
    {
        /// <summary>
        /// 当前用户的资源 Id；未登录时为空
        /// </summary>
        string CurrentUserResourceId { get; }

        /// <summary>
        /// 当前用户的令牌
        /// </summary>
        string CurrentUserToken { get; }

        /// <summary>
        /// 当前用户的昵称
        /// </summary>
        string CurrentUserNickname { get; }
    }
}
