/*
 * Drives MIDI timing from the winmm periodic multimedia timer: the constructor takes the device's
 * minimum period, at least 1 ms, Start arms one periodic event at that period, and each native
 * callback raises Tick on the timer's thread. A nonzero _timerId marks an armed timer; Start and
 * Stop check it under a lock, so repeated calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytazo.Windows.MidiCore.MidiTimer
{
    /// <summary>
    /// 基于 winmm 多媒体计时器（timeSetEvent）的 midi 计时器，以设备支持的最小周期触发
    /// </summary>
    public sealed class MidiTimer : IMidiTimer
    {
        private delegate void TimeProc(uint id, uint msg, IntPtr user, IntPtr param1, IntPtr param2);

        private const uint TimePeriodic = 0x0001;

        [DllImport("winmm.dll")]
        private static extern int timeGetDevCaps(ref TimerCaps caps, int sizeOfTimerCaps);

        [DllImport("winmm.dll")]
        private static extern uint timeSetEvent(int delay, int resolution, TimeProc proc, IntPtr user, uint mode);

        [DllImport("winmm.dll")]
        private static extern int timeKillEvent(uint id);

        private readonly TimeProc _timeProc;
        private readonly object _lock = new object();
        private uint _timerId;

        public MidiTimer()
        {
            // The delegate is kept in a field so the native timer never calls a collected one.
            _timeProc = (id, msg, user, param1, param2) => Tick?.Invoke(this, EventArgs.Empty);
            var caps = TimerCaps.Default;
            // A nonzero result means the query failed, so defaults replace whatever it filled in.
            if (timeGetDevCaps(ref caps, Marshal.SizeOf<TimerCaps>()) != 0) caps = TimerCaps.Default;
            Period = Math.Max(1, caps.PeriodMin);
        }

        public event EventHandler Tick;

        public int Period { get; }

        public void Start()
        {
            lock (_lock)
            {
                if (_timerId != 0) return;
                _timerId = timeSetEvent(Period, Period, _timeProc, IntPtr.Zero, TimePeriodic);
                // timeSetEvent returns 0 when no event was created.
                if (_timerId == 0) throw new InvalidOperationException("timeSetEvent failed.");
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_timerId == 0) return;
                timeKillEvent(_timerId);
                // Resetting the id lets a later Start arm a fresh event.
                _timerId = 0;
            }
        }

        public void Dispose() => Stop();
    }
}
