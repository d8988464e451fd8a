// Stand-in for the projection device (a HID device on legacy interactive whiteboards): no such device is attached
// here; a cached detection result from the configuration is kept until the next detection.
using System;
using System.Collections.Generic;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 投影设备
    /// </summary>
    public class ProjectionApi : IProjection
    {
        private static bool? _isProjectionCache;
        private static bool? _isLegacyProjectionCache;

        /// <summary>
        /// 是否是只能以授课启动的旧投影设备
        /// </summary>
        public static bool IsLegacyProjectionDevice() => _isLegacyProjectionCache ?? false;

        /// <summary>
        /// 是否接着投影设备
        /// </summary>
        public static bool IsProjectionDevice() => _isProjectionCache ?? false;

        /// <summary>
        /// 重新检测投影设备：没有设备
        /// </summary>
        public static void UpdateProjectionCache()
        {
            _isProjectionCache = false;
            _isLegacyProjectionCache = false;
        }

        /// <summary>
        /// 以上次记下的检测结果为缓存
        /// </summary>
        public static void UpdateIsProjectionCache(bool isProjection) => _isProjectionCache = isProjection;

        public static void UpdateIsLegacyProjectionCache(bool isLegacyProjection) => _isLegacyProjectionCache = isLegacyProjection;

        public event EventHandler<ProjectionEventArgs>? ProjectionKeyDownEvent;

        public bool RegistHIDInput(IntPtr windowHandle) => false;

        public void AntiRegistHIDInput(IntPtr windowHandle)
        {
        }

        public List<byte> GetRawInput(IntPtr lParam) => new List<byte>();

        public bool TryGetCommand(List<byte> input, out ProjectionCommand command, out bool isKeyDown)
        {
            command = ProjectionCommand.None;
            isKeyDown = false;
            return false;
        }
    }
}
