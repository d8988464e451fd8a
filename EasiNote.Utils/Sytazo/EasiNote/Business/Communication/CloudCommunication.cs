using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Communication
{
    /// <summary>
    /// Cloud 与 Shell 客户端的通信；Cloud 退出时停止，并请各 Shell 关闭
    /// </summary>
    public class CloudCommunication
    {
        public static CloudCommunication Instance { get; } = new CloudCommunication();

        public void Stop()
        {
            Log.Info("[CloudCommunication] Stop.");
            ClientCreator.CloseAll();
        }
    }
}
