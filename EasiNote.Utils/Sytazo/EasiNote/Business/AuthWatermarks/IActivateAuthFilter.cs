using EasiNote.RemoteObject.Auth;

namespace Sytazo.EasiNote.Business.AuthWatermarks
{
    /// <summary>
    /// 按激活状态决定是否显示未激活水印
    /// </summary>
    public interface IActivateAuthFilter
    {
        /// <summary>
        /// 当前的激活状态；启动时为未激活
        /// </summary>
        ActivationResult ActivationResult { get; }

        /// <summary>
        /// 另一个进程告知激活状态变了
        /// </summary>
        void RaiseActivationResultChangedFromIpc(ActivationResult activationResult);
    }
}
