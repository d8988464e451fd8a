namespace Sytazo.EasiNote.Account.Auth;

/// <summary>
/// 用户退出登录的事件参数
/// </summary>
public class LogoutEventArgs : EventArgs
{
}
