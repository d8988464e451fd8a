using EasiNote.RemoteObject.Auth;

namespace EasiNote.RemoteObject
{
    /// <summary>
    /// 软件激活授权的授权模块，由 AuthFactory 按授权过滤器 Id 取得
    /// </summary>
    public interface IAuth
    {
        /// <summary>
        /// 查询本机的激活状态
        /// </summary>
        ActivationResult CheckActivation();
    }
}
