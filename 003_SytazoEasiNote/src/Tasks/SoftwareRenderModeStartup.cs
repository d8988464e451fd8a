/*
 * Decides at startup, before the core UI, whether WPF renders the whole process in software only.
 * It reads two stored values: a switch and a reason string. Any saved reason other than
 * "IrisXeGraphics" forces software-only rendering directly. Otherwise FixIrisXeGraphics looks for
 * a display adapter with vendor 8086 and a listed device ID, then checks its driver version. It
 * sets the render mode and rewrites both values, so the next start sees the current verdict.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.Configurations;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;
using Sytazo.Windows.Devices;
using Newtonsoft.Json;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 设备上软件渲染功能初始化的启动帧
/// </summary>
[StartupTask(
    BeforeTasks = nameof(StartupTaskName.CoreUI),
    Categories = StartupCategory.HardwareDetector,
    CriticalLevel = StartupCriticalLevel.Critical)]
internal sealed class SoftwareRenderModeStartup : StartupTask
{
    /// <inheritdoc />
    protected override Task RunAsync(IStartupContext context)
    {
        // The values are read on every start, so changes written by FixIrisXeGraphics only take
        // effect on a later run.
        var configuration = context.Configs.Of<SoftwareRenderModeConfiguration>();
        if (configuration.OpenSoftwareRender)
        {
            // A saved "IrisXeGraphics" reason is re-checked rather than obeyed, so a driver update
            // can switch rendering back to hardware.
            if (configuration.OpenReason == "IrisXeGraphics")
            {
                // 4GAC-2089 设备升级问题
                // 升级前是IrisXeGraphics集显且系统和设备ID兼容，需要检查驱动版本并改变对应的配置
                FixIrisXeGraphics(configuration);
            }
            else
                RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

            return base.RunAsync(context);
        }

        // This also runs when the switch is off, so a newly found matching adapter with an old
        // driver turns software rendering on.
        FixIrisXeGraphics(configuration);

        return base.RunAsync(context);
    }

    /// <summary>
    /// Three outcomes. A matching adapter with a driver at or above the limit keeps the current
    /// render mode. An older or unreadable driver forces software-only and records the reason. No
    /// matching adapter leaves the render mode alone. Stored values are only cleared when they were
    /// set for the "IrisXeGraphics" reason.
    /// </summary>
    private void FixIrisXeGraphics(SoftwareRenderModeConfiguration configuration)
    {
        // 检查设备是否是指定型号，目标是检查出哪些设备是指定型号。用AI帮忙查出来了指定型号的显卡有下列设备ID。
        var deviceInfo = DeviceDetector.GetPresentDeviceInfos(DeviceSetupClasses.GUID_DEVCLASS_DISPLAY, null)
            .FirstOrDefault(x => x.VendorID == "8086" &&
                                 x is
                                 {
                                     // FirstOrDefault keeps only the first adapter whose ID is in
                                     // this list; any other adapters are ignored.
                                     DeviceID: "4C8A" or "4C8B" or // Alder Lake-S行 UHD Graphics
                                     "9A78" or "9A68" or "9A60" or // Raptor Lake UHD Graphics 
                                     "9A49" or "9A40" // Alder Lake-P Raptor Lake-P UHD Graphics
                                 });
        if (deviceInfo != null)
        {
            Log.Info("[IrisXeGraphicsFix] Detected IrisXeGraphics");
            // 获取驱动版本
            if (deviceInfo.TryGetDriverVersion(out var driverVersion))
            {
                // 如果驱动版本大于等于某个版本就不需要用软件渲染了
                var limitVersion = new Version(30, 0, 100, 9667);
                // Versions compare component by component. For example, 30.0.100.9500 matches the
                // limit in the first three parts but its last part, 9500, is below 9667, so it
                // falls through to software rendering.
                if (driverVersion >= limitVersion)
                {
                    Log.Info($"[IrisXeGraphicsFix] IrisXeGraphics driver version is {driverVersion}. No need to use software rendering.");
                    if (configuration.OpenSoftwareRender && configuration.OpenReason == "IrisXeGraphics")
                    {
                        // 仅对原因是IrisXeGraphics且打开了软件渲染的配置进行关闭操作
                        configuration.OpenSoftwareRender = false;
                        configuration.OpenReason = string.Empty;
                    }

                    // Returning here leaves ProcessRenderMode at its default.
                    return;
                }
                else
                    Log.Info($"[IrisXeGraphicsFix] IrisXeGraphics driver version is {driverVersion}. Use software rendering.");
            }
            else
                Log.Info("[IrisXeGraphicsFix] Failed to get IrisXeGraphics driver version. Use software rendering.");
            //强制使用软件渲染
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
            // The recorded reason marks this setting as owned by this check, so a later run can
            // undo it.
            configuration.OpenSoftwareRender = true;
            configuration.OpenReason = "IrisXeGraphics";
        }
        else
        {
            // Settings saved for any other reason are never touched here.
            if (configuration.OpenSoftwareRender && configuration.OpenReason == "IrisXeGraphics")
            {
                // 没有IrisXeGraphics设备，且配置文件打开了软件渲染且原因是IrisXeGraphics，需要关闭配置
                Log.Info("[IrisXeGraphicsFix] No IrisXeGraphics detected. Remove config.");
                configuration.OpenSoftwareRender = false;
                configuration.OpenReason = string.Empty;
            }
        }
    }

    /// <summary>
    /// 打开软件渲染配置
    /// </summary>
    public class SoftwareRenderModeConfiguration : Configuration
    {
        /// <summary>
        /// 是否打开软件渲染
        /// </summary>
        public bool OpenSoftwareRender { get => GetBoolean() ?? false; set => SetValue(value); }

        /// <summary>
        /// 打开软件渲染的原因，如果配置文件上没有此字段则为读取空白
        /// </summary>
        public string OpenReason { get => GetString() ?? string.Empty; set => SetValue(value); }
    }
}
