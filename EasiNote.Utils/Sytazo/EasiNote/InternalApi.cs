/*
 * Each access asks the current container again, so the service is not cached here.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Account;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序内部的服务，从容器取得
    /// </summary>
    public static partial class InternalApi
    {
        public static IAccountServiceWrapper Account => Container.Current.Get<IAccountServiceWrapper>();
    }
}
