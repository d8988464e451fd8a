// Stand-in for the device enumeration over the Windows SetupAPI (an OS service): no device is present.
using System;
using System.Collections.Generic;

namespace Sytazo.Windows.Devices
{
    /// <summary>
    /// 枚举本机的设备
    /// </summary>
    public static class DeviceDetector
    {
        /// <summary>
        /// 类别为 <paramref name="setupClass"/> 的在位设备
        /// </summary>
        public static IReadOnlyList<DeviceInfo> GetPresentDeviceInfos(Guid setupClass, string? enumerator) => Array.Empty<DeviceInfo>();
    }

    /// <summary>
    /// 设备安装类别
    /// </summary>
    public static class DeviceSetupClasses
    {
        public static readonly Guid GUID_DEVCLASS_DISPLAY = new Guid("4d36e968-e325-11ce-bfc1-08002be10318");
    }

    /// <summary>
    /// 一个设备：厂商 Id、设备 Id 与驱动版本
    /// </summary>
    public class DeviceInfo
    {
        public string VendorID { get; init; } = string.Empty;

        public string DeviceID { get; init; } = string.Empty;

        public Version? DriverVersion { get; init; }

        public bool TryGetDriverVersion(out Version version)
        {
            version = DriverVersion!;
            return DriverVersion != null;
        }
    }
}
