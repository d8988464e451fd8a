// Stand-in for the projection device (a HID device on legacy interactive whiteboards): no such device is attached
// here.
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 投影设备
    /// </summary>
    public static class ProjectionApi
    {
        /// <summary>
        /// 是否是只能以授课启动的旧投影设备
        /// </summary>
        public static bool IsLegacyProjectionDevice() => false;
    }
}
