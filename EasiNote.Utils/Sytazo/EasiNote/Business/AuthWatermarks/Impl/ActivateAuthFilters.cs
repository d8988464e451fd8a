/*
 * Both sealed filters inherit one stored activation state. It starts as not activated and is
 * replaced whenever another process reports a new result.
 */
using EasiNote.RemoteObject.Auth;

namespace Sytazo.EasiNote.Business.AuthWatermarks.Impl
{
    /// <summary>
    /// 记下其它进程告知的激活状态
    /// </summary>
    public abstract class ActivateAuthFilter : IActivateAuthFilter
    {
        public ActivationResult ActivationResult { get; private set; } = ActivationResult.NotActivated;

        /// <summary>
        /// Only overwrites the value; no event is raised and nothing else is notified.
        /// </summary>
        public void RaiseActivationResultChangedFromIpc(ActivationResult activationResult) => ActivationResult = activationResult;
    }

    /// <summary>
    /// 以机构账号体系授权的版本的过滤器
    /// </summary>
    public sealed class CalnelioActivateAuthFilter : ActivateAuthFilter
    {
    }

    /// <summary>
    /// 以激活码激活的版本的过滤器
    /// </summary>
    public sealed class EasiNoteActivateAuthFilter : ActivateAuthFilter
    {
    }
}
