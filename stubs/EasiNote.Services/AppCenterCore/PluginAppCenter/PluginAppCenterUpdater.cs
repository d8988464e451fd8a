// Stand-in for the plug-in app centre's update service (a remote store of app packages): there is nothing to update.
using Sytazo.IO;

namespace Sytazo.EasiNote.AppCenterCore.PluginAppCenter
{
    public class PluginAppCenterUpdater
    {
        /// <summary>
        /// 更新插件应用的包：应用中心的服务不在此，只记录
        /// </summary>
        public void StartUpdatePluginPackage() => Log.Info("[AppCenter] The plug-in app centre is not available here; no package is updated.");
    }
}
