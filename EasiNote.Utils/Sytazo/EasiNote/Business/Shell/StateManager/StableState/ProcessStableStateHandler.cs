using Sytazo.EasiNote.Business.DuplexInstance.Client;

namespace Sytazo.EasiNote.Business.Shell.StateManager.StableState
{
    /// <summary>
    /// Shell 与 Cloud 之间关于稳定状态的通知
    /// </summary>
    public static class ProcessStableStateHandler
    {
        /// <summary>
        /// Cloud 广播其稳定状态的通知 Id
        /// </summary>
        public const string StableProgressInfoId = "StableProgressInfo";

        /// <summary>
        /// Shell 请 Cloud 广播稳定状态的通知 Id
        /// </summary>
        public const string RequestStableProgressInfoId = "RequestStableProgressInfo";

        /// <summary>
        /// 请 Cloud 广播它的稳定状态（Shell 连上 Cloud 之后）
        /// </summary>
        public static void RequestStableProgressInfo() => ClientProxy.Instance.Notify(RequestStableProgressInfoId);
    }
}
