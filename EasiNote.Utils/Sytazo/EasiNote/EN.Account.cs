/*
 * Adds the current account to EN, assigned only through the nested helper's setter.
 */
using Sytazo.EasiNote.Account;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 当前登录的账号
        /// </summary>
        public static IAccountServiceWrapper Account { get; private set; } = null!;

        public static partial class ENStaticInfoHelper
        {
            /// <summary>
            /// Until this runs, Account holds null despite its non-nullable type.
            /// </summary>
            public static void SetAccount(IAccountServiceWrapper account) => Account = account;
        }
    }
}
