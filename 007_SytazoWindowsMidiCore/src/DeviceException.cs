using System;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// ErrorCode holds a winmm result code. The MmSysErr constants cover the general range 0 to 20.
    /// </summary>
    public abstract class DeviceException : ApplicationException
    {
        public const int MmSysErr_NoError = 0; /* success */
        public const int MmSysErr_Error = 1; /* unspecified error */
        public const int MmSysErr_BadDeviceId = 2; /* device ID out of range */
        public const int MmSysErr_NotEnabled = 3; /* driver failed enable */
        public const int MmSysErr_Allocated = 4; /* device already allocated */
        public const int MmSysErr_InvalidHandle = 5; /* device handle is invalid */
        public const int MmSysErr_NoDriver = 6; /* no device driver present */
        public const int MmSysErr_NoMem = 7; /* memory allocation error */
        public const int MmSysErr_NotSupported = 8; /* function isn't supported */
        public const int MmSysErr_BadErrNum = 9; /* error value out of range */
        public const int MmSysErr_InvalFlag = 10; /* invalid flag passed */
        public const int MmSysErr_InvalParam = 11; /* invalid parameter passed */
        public const int MmSysErr_HandleBusy = 12; /* handle being used
                               * simultaneously on another
                               * thread (eg callback)
                               */
        public const int MmSysErr_InvalidAlias = 13; /* specified alias not found */
        public const int MmSysErr_BadDatabase = 14; /* bad registry database */
        public const int MmSysErr_KeyNotFound = 15; /* registry key not found */
        public const int MmSysErr_ReadError = 16; /* registry read error */
        public const int MmSysErr_WriteError = 17; /* registry write error */
        public const int MmSysErr_DeleteError = 18; /* registry delete error */
        public const int MmSysErr_ValNotFound = 19; /* registry value not found */
        public const int MmSysErr_NoDriverCallback = 20; /* driver does not call DriverCallback */
        /// <summary>
        /// This equals the last defined code and marks the upper end of the general range.
        /// </summary>
        public const int MmSysErr_LastError = 20;/*  last error in range */

        private readonly int _errorCode;

        /// <summary>
        /// 以指定的错误码初始化 <see cref="DeviceException"/> 类的新实例
        /// </summary>
        /// <param name="errorCode">该异常的错误码</param>
        protected DeviceException(int errorCode)
        {
            // The code is stored as given and is not checked against the constants.
            _errorCode = errorCode;
        }

        /// <summary>
        /// 获取该 MIDI 设备操作错误的代码
        /// </summary>
        public int ErrorCode => _errorCode;
    }
}
