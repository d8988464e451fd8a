/*
 * Reports a user who is always logged out: IsAuth is false, and the id, token and nickname are
 * empty. The login events are declared, but nothing in this class raises them.
 */
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Account.Auth;
using Sytazo.EasiNote.Account.Auth.Login;

namespace Sytazo.EasiNote.Account
{
    /// <summary>
    /// 当前用户。登录服务不在此程序中（见 AccountLoginFactory），所以总是未登录，登录与退出的事件不会发生
    /// </summary>
    public sealed class AccountServiceWrapper : IAccountServiceWrapper, IAccountLoginProvider
    {
        public bool IsAuth => false;

        public string CurrentUserResourceId => string.Empty;

        public string CurrentUserToken => string.Empty;

        public string CurrentUserNickname => string.Empty;

        public event EventHandler<LoginEventArgs>? UserLogined;

        public event EventHandler? UserLogoutBefore;

        public event EventHandler<LogoutEventArgs>? UserLogout;

        public event EventHandler? UserLoginOnline;

        /// <summary>
        /// Declared to satisfy IAccountLoginProvider. Nothing here invokes it, so handlers added to
        /// it are never awaited.
        /// </summary>
        public event Func<object, EventArgs, Task>? UserLogoutBeforeAsync;
    }
}
