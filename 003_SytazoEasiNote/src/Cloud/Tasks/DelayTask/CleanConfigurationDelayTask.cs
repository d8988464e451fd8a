/*
 * Removes the stored run configuration of two named periodic tasks from the app configuration, so
 * entries that are no longer needed do not stay in the configuration file.
 */
using Sytazo.Configurations;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Cloud.Tasks.DelayTask
{
    internal static class CleanConfigurationDelayTask
    {
        /// <summary>
        /// 清除过期配置信息
        /// </summary>
        public static void ClearConfiguration()
        {
            IAppConfigurator configurator = EN.AppConfigs;
            PeriodTaskWithConfigurationFile.CleanRunConfiguration(configurator, "DwmDetectingStartupTask");
            PeriodTaskWithConfigurationFile.CleanRunConfiguration(configurator, "NeedShowImportPPTWarning");
        }
    }
}
