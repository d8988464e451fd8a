using System;

namespace Sytazo.EasiNote.Account.Auth.Login
{
    /// <summary>
    /// 用户登录的事件参数
    /// </summary>
    public class LoginEventArgs : EventArgs
    {
    }
}
