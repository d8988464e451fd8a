namespace Sytazo.EasiNote.Account.Auth.Login;

/// <summary>
/// 账号的登录与退出，由 <see cref="EN.Account"/> 的实现提供
/// </summary>
public interface IAccountLoginProvider
{
    /// <summary>
    /// 用户退出登录之后
    /// </summary>
    event EventHandler<LogoutEventArgs> UserLogout;
}
