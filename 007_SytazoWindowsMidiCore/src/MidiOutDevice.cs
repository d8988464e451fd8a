/*
 * Opens a winmm MIDI output device by ID, sets its volume to full, and sends packed short messages
 * to it. Every public Send overload ends in the private Send(uint), which calls midiOutShortMsg
 * under LockObject. When running status is enabled, sending a channel message can drop the status
 * byte if its type matches _runningStatueMessageType; the send then raises MidiNoteMessageSent.
 * Close and Dispose() go through Dispose(true), which resets and then closes the handle. The
 * finalizer path calls the native reset directly.
 */
using System;
using System.Runtime.InteropServices;
using Sytazo.IO;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 提供公开 MIDI 输出设备的行为和基本操作
    /// </summary>
    public class MidiOutDevice : MidiDeviceBase
    {
        /// <summary>
        /// Backing delegate for MidiNoteMessageSent; the add and remove accessors replace it
        /// atomically.
        /// </summary>
        private EventHandler<MidiNoteMessageArgs> _midiNoteMessageSent;
        private bool _runningStatueEnabled;
        /// <summary>
        /// Message type code recorded after a channel message is sent in full. Reset, the
        /// RunningStatueEnabled setter and each Send path set it back to 0.
        /// </summary>
        private int _runningStatueMessageType;

        #region API
        [DllImport(@"winmm.dll", EntryPoint = "midiOutOpen", SetLastError = false)]
        protected static extern int midiOutOpen(out IntPtr handle, uint deviceID, int proc, int instance, int flags);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutGetVolume", SetLastError = false)]
        protected static extern int midiOutGetVolume(IntPtr handle, out uint volume);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutSetVolume", SetLastError = false)]
        protected static extern int midiOutSetVolume(IntPtr handle, uint volume);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutClose", SetLastError = false)]
        protected static extern int midiOutClose(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutReset", SetLastError = false)]
        protected static extern int midiOutReset(IntPtr handle);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutShortMsg", SetLastError = false)]
        protected static extern int midiOutShortMsg(IntPtr handle, int message);

        [DllImport(@"winmm.dll", EntryPoint = "midiOutGetNumDevs", SetLastError = false)]
        protected static extern int midiOutGetNumDevs();
        #endregion

        /// <summary>
        /// 使用指定的输出设备的 ID 来初始化 <see cref="MidiOutDevice"/> 类的新实例
        /// </summary>
        /// <param name="deviceID">输出设备的 ID</param>
        public MidiOutDevice(uint deviceID): base(deviceID)
        {
            Console.WriteLine($"MIDI 输出设备总数：{MidiOutDeviceSum}");
            // Zero callback, instance and flags open the device with no callback.
            var result = midiOutOpen(out HandleIntPtr, deviceID, 0, 0, 0);
            // Volume is touched only after a successful open. A failed open throws its error code.
            if (result == DeviceException.MmSysErr_NoError)
            {
                // The current volume is read only to be logged; its result code is not checked.
                result = midiOutGetVolume(HandleIntPtr, out var vol);
                Log.Info($"midiOutGetVolume {vol}, result: {result}");
                // 0xFFFFFFFF sets both the left (low word) and right (high word) channels to full.
                // A failure is only logged and construction continues.
                result = midiOutSetVolume(HandleIntPtr, 0xFFFFFFFF);
                if (result != DeviceException.MmSysErr_NoError)
                {
                    Log.Warn($"midiOutSetVolume Error, {result}");
                }
            }
            else throw new MidiDeviceException(result);
        }

        /// <summary>
        /// 获取当前 <see cref="MidiOutDevice"/> 对象发送了 <see cref="MidiNoteMessage"/> 时发生
        /// </summary>
        public event EventHandler<MidiNoteMessageArgs> MidiNoteMessageSent
        {
            add
            {
                var current = _midiNoteMessageSent;
                EventHandler<MidiNoteMessageArgs> expected;
                // Lock-free subscribe: combine with the delegate that was read, then swap only if
                // the field still holds it. If another thread changed it in the meantime,
                // CompareExchange returns the newer value and the loop retries with that.
                do
                {
                    expected = current;
                    var updated = (EventHandler<MidiNoteMessageArgs>) Delegate.Combine(expected, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref _midiNoteMessageSent, updated,
                            expected);
                } while (current != expected);
            }
            remove
            {
                var current = _midiNoteMessageSent;
                EventHandler<MidiNoteMessageArgs> expected;
                // Same retry loop as add, removing the handler instead.
                do
                {
                    expected = current;
                    var updated = (EventHandler<MidiNoteMessageArgs>) Delegate.Remove(expected, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref _midiNoteMessageSent, updated,
                            expected);
                } while (current != expected);
            }
        }

        /// <summary>
        /// 获取当前计算机上可用的 MIDI 输出设备的总数
        /// </summary>
        public static int MidiOutDeviceSum => midiOutGetNumDevs();

        /// <summary>
        /// 获取或设置一个值，该值指示当前对象是否使用 MIDI 运行时状态规范（禁用此功能时，将无法使用省略状态字节的 MIDI 信息功能）
        /// </summary>
        public bool RunningStatueEnabled
        {
            get => _runningStatueEnabled;
            set
            {
                // Changing the setting forgets the recorded type, so the next channel message goes
                // out with its status byte.
                _runningStatueEnabled = value;
                _runningStatueMessageType = 0x00;
            }
        }

        /// <summary>
        /// 向 MIDI 输出设备发送一条 MIDI 通道消息
        /// </summary>
        /// <param name="midiNoteMessage">要发送的 <see cref="MidiNoteMessage"/> 实例</param>
        public virtual void Send(MidiNoteMessage midiNoteMessage)
        {
            lock (LockObject)
            {
                if (RunningStatueEnabled)
                {
                    // On a match the packed message is shifted right by 8 bits, which drops the
                    // low byte that midiOutShortMsg reads as the status byte; for example,
                    // 0x00403C90 becomes 0x0000403C.
                    if (midiNoteMessage.MidiMessageTypeCode == _runningStatueMessageType) Send(midiNoteMessage.IntMessage >> 0x08);
                    else
                    {
                        Send(midiNoteMessage.IntMessage);
                        // The type is recorded after the call because Send(uint) sets the field to
                        // 0.
                        _runningStatueMessageType = midiNoteMessage.MidiMessageTypeCode;
                    }
                }
                else Send(midiNoteMessage.IntMessage);

                // Handlers run synchronously on the sending thread while LockObject is still held.
                var sent = _midiNoteMessageSent;
                sent?.Invoke(this, new MidiNoteMessageArgs(midiNoteMessage));
            }

        }

        /// <summary>
        /// 向 MIDI 输出设备发送一条系统通用信息 MIDI 信息
        /// </summary>
        /// <param name="midiSystemCommonMessage">要发送的 <see cref="MidiSystemCommonMessage"/> 实例</param>
        public virtual void Send(MidiSystemCommonMessage midiSystemCommonMessage)
        {
            // A system common message forgets the recorded type, so the next channel message
            // carries its status byte.
            _runningStatueMessageType = 0x00;
            Send(midiSystemCommonMessage.IntMessage);
        }
        /// <summary>
        /// 关闭当前 MIDI 输出设备并释放所有相关资源
        /// </summary>
        public override void Close()
        {
            if (IsDisposed) return;
            // Dispose(true) resets and closes the handle and then marks the object disposed, so a
            // second Close returns at once.
            Dispose(true);
        }

        /// <summary>
        /// 重置当前 MIDI 输出设备对象已接收的数据
        /// </summary>
        public override void Reset()
        {
            // The recorded type is cleared before the native reset, outside the lock.
            _runningStatueMessageType = 0x00;
            lock (LockObject)
            {
                midiOutReset(HandleIntPtr);
            }
        }

        /// <summary>
        /// 释放当前 MIDI 输出设备对象资源
        /// </summary>
        /// <param name="isDisposed">是否释放了托管资源（释构方法执行时传入的值为 <see langword="false"/>，直接释放资源时传入的值为 <see langword="true"/>）</param>
        protected override void Dispose(bool isDisposed)
        {
            lock (LockObject)
            {
                if (isDisposed)
                {
                    // Reset takes LockObject again, which works because lock is reentrant on the
                    // same thread.
                    Reset();
                    midiOutClose(HandleIntPtr);
                }
                else
                {
                    // The finalizer path calls midiOutReset directly rather than the virtual
                    // Reset.
                    midiOutReset(HandleIntPtr);
                    midiOutClose(HandleIntPtr);
                }
            }

            // Only for true does the base mark the object disposed and suppress finalization.
            base.Dispose(isDisposed);
        }

        /// <summary>
        /// 向 MIDI 输出设备发送一个 MIDI 信号
        /// </summary>
        /// <param name="message">要发送的 MIDI 信号</param>
        private void Send(uint message)
        {
            // The int cast keeps all 32 bits of the packed message that midiOutShortMsg takes.
            _runningStatueMessageType = 0x00;
            lock (LockObject)
            {
                midiOutShortMsg(HandleIntPtr, (int)message);
            }
        }
    }
}
