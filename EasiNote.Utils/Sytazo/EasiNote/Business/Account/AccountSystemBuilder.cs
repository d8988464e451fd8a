/*
 * Creates one account wrapper and hands that same object both to EN.ENStaticInfoHelper and to the
 * container.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Account;

namespace Sytazo.EasiNote.Business.Account
{
    /// <summary>
    /// 建立账号系统：当前用户设置到 <see cref="EN.Account"/> 并登记到容器
    /// </summary>
    public static class AccountSystemBuilder
    {
        public static void Build()
        {
            var account = new AccountServiceWrapper();
            EN.ENStaticInfoHelper.SetAccount(account);
            // The factory returns the captured instance, so every lookup gets this one object.
            Container.Current.Set<IAccountServiceWrapper>(() => account);
        }
    }
}
