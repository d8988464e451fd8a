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

    /// <summary>
    /// 用户登录之后
    /// </summary>
    event EventHandler<LoginEventArgs> UserLogined;

    /// <summary>
    /// 用户在线登录（而非用缓存登录）之后
    /// </summary>
    event EventHandler UserLoginOnline;

    /// <summary>
    /// 用户退出登录之前，等所有处理完成后才退出
    /// </summary>
    event Func<object, EventArgs, Task> UserLogoutBeforeAsync;
}
