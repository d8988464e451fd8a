using Sytazo.EasiNote.Account.Datum;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 当前登录的账号
        /// </summary>
        public static IAccountCurrentInfo Account { get; private set; } = null!;

        public static partial class ENStaticInfoHelper
        {
            public static void SetAccount(IAccountCurrentInfo account) => Account = account;
        }
    }
}
