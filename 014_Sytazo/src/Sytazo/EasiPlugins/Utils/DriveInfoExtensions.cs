using System.IO;

namespace Sytazo.EasiPlugins.Utils
{
    /// <summary>
    /// <see cref="DriveInfo"/> 的扩展。
    /// </summary>
    public static class DriveInfoExtensions
    {
        /// <summary>
        /// 获取指定盘符信息的格式化字符串。
        /// </summary>
        /// <remarks>
        /// 用在盘符不存在的情况下
        /// <see cref="DriveInfo.DriveFormat"/>
        /// 会引发异常
        /// 和
        /// <see cref="DriveInfo.TotalSize"/>
        /// 会返回
        /// 0
        /// 且
        /// <see cref="DriveInfo.AvailableFreeSpace"/>
        /// 会返回
        /// -1，后两个属性能够区分对待，
        /// 第一个属性却不行，只能“特别”对待，因此本函数就是处理这个“特别”的。
        /// </remarks>
        /// <param name="driveInfo"></param>
        public static string SafeGetDriveFormat(this DriveInfo driveInfo)
        {
            try
            {
                return driveInfo.DriveFormat;
            }
            catch (System.Exception e)
            {
                // Returns the exception's type name in place of a format. Callers always get a
                // string and must tell the two apart by content.
                return e.GetType().Name;
            }
        }
    }
}
