/*
 * Opens a winmm MIDI input device by ID when constructed and closes it on disposal. midiInOpen
 * fills the handle field inherited from Device, and each later native call uses that handle while
 * holding LockObject. Close and Dispose() both go through Dispose(true), which resets the device
 * and then closes it. The finalizer path in MidiDeviceBase calls Dispose(false) instead, which
 * calls the native reset directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 提供公开 MIDI 输入设备的行为和基本操作
    /// </summary>
    public class MidiInDevice : MidiDeviceBase
    {
        [DllImport(@"winmm.dll", EntryPoint = "midiInOpen", SetLastError = false)]
        protected static extern int midiInOpen(out IntPtr handle, uint deviceID, int proc, int instance, int flags);

        [DllImport(@"winmm.dll", EntryPoint = "midiInClose", SetLastError = false)]
        protected static extern int midiInClose(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiInReset", SetLastError = false)]
        protected static extern int midiInReset(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiInStart", SetLastError = false)]
        protected static extern int midiInStart(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiInStop", SetLastError = false)]
        protected static extern int midiInStop(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiInGetNumDevs", SetLastError = false)]
        protected static extern int midiInGetNumDevs();

        /// <summary>
        /// 使用指定的输入设备的 ID 来初始化 <see cref="MidiInDevice"/> 类的新实例
        /// </summary>
        /// <param name="deviceID">输入设备的 ID</param>
        public MidiInDevice(uint deviceID): base(deviceID)
        {
            Console.WriteLine($"MIDI 输入设备总数：{MidiInDeviceSum}");
            // Passing 0 for the callback, instance and flags opens the device without a callback.
            var result = midiInOpen(out HandleIntPtr, deviceID, 0, 0, 0);
            // Any nonzero result aborts construction and carries that code, so an instance only
            // exists once the open has succeeded.
            if (result != DeviceException.MmSysErr_NoError) throw new MidiDeviceException(result);
        }

        /// <summary>
        /// 获取当前计算机上可用的 MIDI 输入设备的总数
        /// </summary>
        public static int MidiInDeviceSum => midiInGetNumDevs();

        /// <summary>
        /// 重置当前 MIDI 输入设备对象已接收的数据
        /// </summary>
        public override void Reset()
        {
            lock (LockObject)
            {
                midiInReset(HandleIntPtr);
            }
            
        }

        /// <summary>
        /// 关闭当前 MIDI 输入设备并释放所有相关资源
        /// </summary>
        public override void Close()
        {
            // Once disposed this returns at once, so a second Close does not close the handle
            // again.
            if (IsDisposed) return;
            Dispose(true);
        }

        /// <summary>
        /// 释放当前 MIDI 输入设备对象资源
        /// </summary>
        /// <param name="isDisposed">是否释放了托管资源（释构方法执行时传入的值为 <see langword="false"/>，直接释放资源时传入的值为 <see langword="true"/>）</param>
        protected override void Dispose(bool isDisposed)
        {
            if (isDisposed)
            {
                lock (LockObject)
                {
                    // Reset takes LockObject again, which works because C# lock is reentrant on
                    // the same thread.
                    Reset();
                    midiInClose(HandleIntPtr);
                }
            }
            else
            {
                lock (LockObject)
                {
                    // The finalizer path calls midiInReset directly rather than the virtual Reset.
                    midiInReset(HandleIntPtr);
                    midiInClose(HandleIntPtr);
                }
            }

            // Only the true path marks the object disposed and suppresses finalization; for false
            // the base returns at once.
            base.Dispose(isDisposed);
        }
    }
}
