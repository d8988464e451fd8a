/*
 * Starts the plugin package update only when the app center configuration reports plugin app
 * center mode; otherwise it does nothing.
 */
using Sytazo.EasiNote.AppCenter.Configurations;
using Sytazo.EasiNote.AppCenterCore.PluginAppCenter;

namespace Sytazo.EasiNote.Cloud.Tasks.DelayTask
{
    internal static class PluginAppOtaTask
    {
        /// <summary>
        /// 更新插件应用版本
        /// </summary>
        public static void UpdatePluginAppVersion()
        {
            if (EN.AppConfigs.Of<AppCenterConfiguration>().IsPluginAppCenter())
            {
                // A new updater is created on each call, and the call does not wait for the update
                // to finish.
                new PluginAppCenterUpdater().StartUpdatePluginPackage();
            }
        }
    }
}
