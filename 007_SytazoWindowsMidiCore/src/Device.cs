using System;
using System.IO;
using System.Threading;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 提供所有的 MIDI 设备公开的基本操作
    /// </summary>
    public abstract class Device : IDisposable
    {
        private EventHandler<ErrorEventArgs> _error;
        
        /// <summary>
        /// 当前设备对象在 Windows 多媒体系统中的句柄
        /// </summary>
        protected IntPtr HandleIntPtr;
        private readonly uint _deviceID;

        private bool _isDisposed;

        protected SynchronizationContext SynchronizationContext;

        /// <summary>
        /// 使用指定的设备 ID 来初始化新的对 MidiDeviceBase 类的新实例
        /// </summary>
        /// <param name="deviceID">该设备的 ID</param>
        protected Device(uint deviceID)
        {
            HandleIntPtr = IntPtr.Zero;
            _deviceID = deviceID;

            // The creating thread's context is captured, so Error handlers run there. Without a
            // context, the default one posts to the thread pool.
            SynchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        /// <summary>
        /// 获取当前 MIDI 设备（输入或输出）对象上触发的错误时发生
        /// <para>在使用 <see langword="lock"/> 关键字锁住 <see cref="MidiDeviceBase.LockObject"/> 的情况下对当前 MIDI 设备（输入或输出）对象进行操作（方法调用）时触发了错误时也会触发该事件，如果错误是由 <see cref="Device.Error"/> 事件引起的，请小心可能出现的死锁</para>
        /// </summary>
        public event EventHandler<ErrorEventArgs> Error
        {
            add
            {
                // This is a lock-free subscribe: if another thread replaced _error between the
                // read and the write, the merge is retried with the newer delegate.
                EventHandler<ErrorEventArgs> current = _error;
                EventHandler<ErrorEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ErrorEventArgs> updated = (EventHandler<ErrorEventArgs>)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref _error, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler<ErrorEventArgs> current = _error;
                EventHandler<ErrorEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ErrorEventArgs> updated = (EventHandler<ErrorEventArgs>)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref _error, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// 获取当前的 MIDI 设备（输入或输出）的 ID
        /// </summary>
        public uint DeviceID => _deviceID;

        /// <summary>
        /// 获取一个指示该对象是否已被释放的值
        /// </summary>
        public bool IsDisposed { get=> _isDisposed; private set => _isDisposed = value; }

        /// <summary>
        /// 重置当前对象
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// 关闭当前对象并释放所有相关资源
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// 释放当前对象占用的所有资源
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// 释放当前 MIDI 设备（输入或输出）对象资源
        /// </summary>
        /// <param name="isDisposed">是否释放了托管资源（释构方法执行时传入的值为 <see langword="false"/>，直接释放资源时传入的值为 <see langword="true"/>）</param>
        protected virtual void Dispose(bool isDisposed)
        {
            // Only an explicit dispose marks the object disposed and suppresses finalization. The
            // finalizer path leaves IsDisposed false.
            if (!isDisposed) return;
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 触发 <see cref="Device.Error"/> 事件
        /// </summary>
        /// <param name="e">该错误事件的描述</param>
        protected virtual void OnError(ErrorEventArgs e)
        {
            // A snapshot is taken so that an unsubscribe between the null check and the call
            // cannot leave a null handler.
            var handler = _error;
            if (handler == null) return;

            // 避免有程序在使用异常处理的时候去调用 MIDI 的 Close() 方法后触发了该事件，因此使用异步
            SynchronizationContext.Post(d =>
            {
                handler(this, e);
            }, null);
        }

    }
}
