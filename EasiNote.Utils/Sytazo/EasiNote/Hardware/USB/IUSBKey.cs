using System;

namespace Sytazo.EasiNote.Hardware.USB
{
    /// <summary>
    /// U 盘的插拔
    /// </summary>
    public interface IUSBKey
    {
        /// <summary>
        /// 任何 U 盘插入或拔出时发生
        /// </summary>
        event EventHandler<USBStateChangedEventArgs> UniversalConnectStateChanged;
    }

    public class USBStateChangedEventArgs : EventArgs
    {
        public USBStateChangedEventArgs(bool isConnect, string? drive)
        {
            IsConnect = isConnect;
            Drive = drive;
        }

        /// <summary>
        /// 是插入（否则是拔出）
        /// </summary>
        public bool IsConnect { get; }

        /// <summary>
        /// U 盘的盘符
        /// </summary>
        public string? Drive { get; }
    }
}
