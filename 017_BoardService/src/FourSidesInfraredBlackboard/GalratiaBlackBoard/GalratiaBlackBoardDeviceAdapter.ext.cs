/*
 * Holds the adapter's state and the Hid.dll interop used to inspect HID collections.
 */
using BoardService.Blackboard;
using Sytazo.Windows;
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Sytazo.Mcu.MCBoard;
using Sytazo.Mcu;
using Sytazo.Reflection;

namespace BoardService.FourSidesInfraredBlackboard.GalratiaBlackBoard
{
    partial class GalratiaBlackBoardDeviceAdapter
    {
        /// <summary>
        /// Passed to the connector; the window sets it to true for the left board.
        /// </summary>
        private readonly bool _leftOrRight;

        /// <summary>
        /// Created by InitDevice and read by InitBoardAndGetModeInputSource.
        /// </summary>
        private GalratiaBlackboardDeviceConnector _deviceConnector;

        [DllImport("Hid.dll", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_GetPreparsedData(
            [In] IntPtr HidDeviceObject,
            out IntPtr PreparsedData);

        [DllImport("Hid.dll", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern uint HidP_GetCaps(
            [In] IntPtr PreparsedData,
            out HIDP_CAPS Capabilities);

        /// <summary>
        /// A size of 64 bytes matches the native HIDP_CAPS, so HidP_GetCaps can write the whole
        /// struct; only Usage and UsagePage are mapped.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 64)]
        public struct HIDP_CAPS
        {
            [FieldOffset(0)]
            public UInt16 Usage;

            [FieldOffset(2)]
            public UInt16 UsagePage;
        }
    }
}
