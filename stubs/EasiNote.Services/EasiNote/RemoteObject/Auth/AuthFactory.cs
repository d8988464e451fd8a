// Stand-in for the licence (software activation) service, which cannot be had here: every authorisation
// module answers that this machine is not activated.
namespace EasiNote.RemoteObject.Auth
{
    /// <summary>
    /// 取得软件激活授权的授权模块
    /// </summary>
    public static class AuthFactory
    {
        /// <param name="funcPfId">授权过滤器 Id</param>
        /// <param name="version">授权协议版本</param>
        public static IAuth GetAuth(string funcPfId, string version) => new NotActivatedAuth();

        private sealed class NotActivatedAuth : IAuth
        {
            public ActivationResult CheckActivation() => ActivationResult.NotActivated;
        }
    }
}
