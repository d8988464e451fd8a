// Stand-in for the USB drive watcher (device notifications of the OS): no drive is ever inserted or removed.
using System;
using Sytazo.EasiNote.Hardware.USB;

namespace Sytazo.EasiNote.Utils.USB
{
    public static class USBKeyBuilder
    {
        private static readonly IUSBKey Key = new NoUsbKey();

        /// <summary>
        /// 程序的 U 盘监视（只有一个）
        /// </summary>
        public static IUSBKey Build() => Key;

        private sealed class NoUsbKey : IUSBKey
        {
            public event EventHandler<USBStateChangedEventArgs>? UniversalConnectStateChanged;
        }
    }
}
