/*
 * A single shared instance whose IsReady starts false. SetReady turns it true and writes a log
 * line, and nothing here turns it back.
 */
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.LifeCycle.Restart
{
    /// <summary>
    /// Cloud 重启的处理：Cloud 启动完成之前不接受重启
    /// </summary>
    public sealed class CloudRestartHandler
    {
        public static CloudRestartHandler Handler { get; } = new CloudRestartHandler();

        /// <summary>
        /// Cloud 是否已启动完成、可以重启
        /// </summary>
        public bool IsReady { get; private set; }

        public void SetReady()
        {
            IsReady = true;
            Log.Info("[Restart] The Cloud is ready.");
        }
    }
}
