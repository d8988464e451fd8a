/*
 * Registers a handler on the client proxy for Cloud's stable-state message. The JSON content is
 * parsed into a ProcessStableState, stored on the container's ShellStateManager, and its startup
 * mode is copied into CustomStartupModeData.
 */
using Newtonsoft.Json;
using Sytazo.Composition;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;
using Sytazo.EasiNote.Customs.FeatureControllers.EvidenceData;

namespace Sytazo.EasiNote.Business.Shell.StateManager.ShellStateIPC
{
    /// <summary>
    /// Shell 接收 Cloud 广播的稳定状态（"StableProgressInfo"）：记下它并跟随 Cloud 的定制启动模式
    /// </summary>
    public class ShellStateShellLinkRegister
    {
        public void Register()
        {
            ClientProxy.Instance.AddProcessor(ProcessStableStateHandler.StableProgressInfoId, message =>
            {
                // Null content or a JSON null is ignored, which leaves the previously stored state
                // and startup mode in place.
                if (message.Content is { } content && JsonConvert.DeserializeObject<ProcessStableState>(content) is { } state)
                {
                    Container.Current.Get<ShellStateManager>().CloudStableState = state;
                    CustomStartupModeData.CustomStartupMode = state.CustomStartupMode;
                }
            });
        }
    }
}
