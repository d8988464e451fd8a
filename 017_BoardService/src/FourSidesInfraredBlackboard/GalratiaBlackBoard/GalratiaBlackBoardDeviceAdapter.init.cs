/*
 * Finds the HID device path that carries touch data and builds the adapter's connector from it.
 * InitDevice asks McuHunter for the MCU, lists its device paths and keeps the first whose
 * top-level usage page equals TouchDataUsagePage. With no MCU or no match, the connector gets a
 * null path.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using Sytazo.Mcu;
using Sytazo.Mcu.MCBoard;

namespace BoardService.FourSidesInfraredBlackboard.GalratiaBlackBoard
{
    partial class GalratiaBlackBoardDeviceAdapter
    {
        /// <summary>
        /// 触控卡上报触摸数据的 HID 集合的用法页（厂商自定义）
        /// </summary>
        private const ushort TouchDataUsagePage = 0xFF00;

        /// <summary>
        /// 在触摸框的 HID 集合中找到上报触摸数据的那个，为它创建连接器；找不到时连接器没有数据流
        /// </summary>
        public void InitDevice()
        {
            var mcu = McuHunter.GetOrFindMcu();
            var deviceName = mcu == null ? null : HidDevices.GetDevicePaths(mcu).FirstOrDefault(IsTouchDataCollection);
            _deviceConnector = new GalratiaBlackboardDeviceConnector(deviceName, _leftOrRight);
        }

        private static bool IsTouchDataCollection(string devicePath)
        {
            try
            {
                // The handle is opened for reading with ReadWrite sharing, so other open handles
                // on the device are not refused. The using statement disposes it on every path.
                using var handle = File.OpenHandle(devicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (!HidD_GetPreparsedData(handle.DangerousGetHandle(), out var preparsedData))
                {
                    return false;
                }
                // The preparsed data is freed in finally, whether or not HidP_GetCaps succeeds. A
                // failed HidD_GetPreparsedData returns before this point, so nothing is freed
                // then.
                try
                {
                    return HidP_GetCaps(preparsedData, out var caps) == HidpStatusSuccess && caps.UsagePage == TouchDataUsagePage;
                }
                finally
                {
                    HidD_FreePreparsedData(preparsedData);
                }
            }
            catch (System.Exception)
            {
                // 打不开或不是 HID 设备
                return false;
            }
        }

        /// <summary>
        /// HidP_GetCaps 成功时的返回值 HIDP_STATUS_SUCCESS
        /// </summary>
        private const uint HidpStatusSuccess = 0x00110000;

        [DllImport("Hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_FreePreparsedData(IntPtr preparsedData);
    }
}
