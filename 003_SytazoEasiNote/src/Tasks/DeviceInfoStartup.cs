/*
 * Decides at startup whether HardwareRecognizer treats the device as Iwb. Starting in display mode
 * forces the Iwb value. Otherwise the configured Type selects Iwb or PC, and an unknown or missing
 * Type falls back to a cached flag.
 */
using Sytazo.Configurations;
using Sytazo.EasiNote.Cloud.Tasks;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 初始化 PC 和会议平板的设备基础信息
/// </summary>
[StartupTask(Categories = StartupCategory.UI,
    Scheduler = StartupScheduler.AfterTasksCompleted,
    AfterTasks = nameof(ConfigurationStartup),
    BeforeTasks = nameof(AppLifeCycleStartup),
    CriticalLevel = StartupCriticalLevel.Lowest)]
internal sealed class DeviceInfoStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        IAppConfigurator configs = EN.AppConfigs;
        switch (FeatureEntryControllerFactory.EasiNoteFunctionEntryController.IsStartupInDisplay ?
                    DeviceInfoConfiguration.Iwb : configs.Of<DeviceInfoConfiguration>().Type)
        {
            case DeviceInfoConfiguration.Iwb:
                HardwareRecognizer.SetIsIwb(true);
                break;
            case DeviceInfoConfiguration.PC:
                HardwareRecognizer.SetIsIwb(false);
                break;
            // Any other Type leaves HardwareRecognizer as it is, unless it is currently false and
            // the cached IsIwb is exactly true. A null or false cache value changes nothing, so
            // this path can only switch Iwb on.
            default:
            {
                //使用本地缓存的设备信息
                if (!HardwareRecognizer.IsIwb && configs.Of<DeviceCacheConfiguration>().IsIwb is true)
                {
                    Log.Info($"[{nameof(DeviceInfoStartup)}] SetIsIwb By Cache");
                    HardwareRecognizer.SetIsIwb(true);
                }

                break;
            }
        }

        return CompletedTask;
    }
}
