using System;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Account.Datum;

namespace Sytazo.EasiNote.Account
{
    /// <summary>
    /// 当前账户的登录状态
    /// </summary>
    public interface IAccountServiceWrapper : IAccountCurrentInfo
    {
        /// <summary>
        /// 是否已登录
        /// </summary>
        bool IsAuth { get; }

        /// <summary>
        /// 用户登录之后
        /// </summary>
        event EventHandler<LoginEventArgs> UserLogined;

        /// <summary>
        /// 用户退出登录之前
        /// </summary>
        event EventHandler UserLogoutBefore;
    }
}
