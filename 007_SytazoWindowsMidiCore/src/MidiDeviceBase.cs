namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 提供所有的 MIDI 设备公开的基本操作
    /// </summary>
    public abstract class MidiDeviceBase : Device
    {
        /// <summary>
        /// 当前 MIDI 设备实例内部锁定用的对象
        /// <para>为 <see cref="MidiInDevice"/> 与 <see cref="MidiOutDevice"/> 其实例成员锁定使用的对象（<see langword="lock"/> 关键字锁定了该对象后访问的数据可以保证是是实时读取的最新数据，尽量在需要进行线程等待时使用该对象以及 <see langword="lock"/> 关键字，否则会有一定的效率损失）</para>
        /// </summary>
        protected readonly object LockObject = new object();

        /// <summary>
        /// 使用指定的设备 ID 来初始化新的对 MidiDeviceBase 类的新实例
        /// </summary>
        /// <param name="deviceID">该设备的 ID</param>
        protected MidiDeviceBase(uint deviceID):base(deviceID)
        {
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~MidiDeviceBase()
        {
            // The finalizer passes false. The Dispose(bool) overrides still reset and close the
            // winmm handle on that path.
            Dispose(false);
        }

        /// <summary>
        /// 释放当前对象占用的所有资源
        /// </summary>
        public override void Dispose()
        {
            // Once disposed, the handle is not closed a second time. Close takes the same lock
            // again, which is allowed because a Monitor lock is re-entrant.
            if (IsDisposed) return;

            lock (LockObject)
            {
                Close();
            }
        }
    }
}
