using Sytazo.EasiNote.Account.Datum;

namespace Sytazo.EasiNote.Business;

/// <summary>
/// 账号登录状态的辅助方法
/// </summary>
public static class UserLoginHelper
{
    /// <summary>
    /// 当前是否有登录的账号
    /// </summary>
    public static bool CheckAccountLogin() => !string.IsNullOrEmpty(((IAccountCurrentInfo?)EN.Account)?.CurrentUserResourceId);
}
