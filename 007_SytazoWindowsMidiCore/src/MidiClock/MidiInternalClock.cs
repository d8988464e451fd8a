using System;
using Sytazo.Windows.MidiCore.MidiTimer;

namespace Sytazo.Windows.MidiCore.MidiClock
{
    /// <summary>
    /// 内部时钟：把计时器的毫秒周期按 PPQN 与速度（每四分音符的微秒数）换算为 MIDI Tick，
    /// 每走一个 Tick 触发一次 <see cref="Tick"/>
    /// </summary>
    public class MidiInternalClock : IDisposable
    {
        /// <summary>
        /// 文件中没有速度事件时的速度：500000 微秒每四分音符，即 120 BPM
        /// </summary>
        public const int DefaultTempo = 500000;

        private readonly IMidiTimer _timer;
        private readonly object _lock = new object();
        private int _ticks;
        private int _midiPpqn = 24;
        private int _tempo = DefaultTempo;
        private long _pendingTicks;
        private bool _isFirstTick;

        public MidiInternalClock() : this(MidiTimerFactory.Create())
        {
        }

        internal MidiInternalClock(IMidiTimer timer)
        {
            _timer = timer;
            _timer.Tick += TimerOnTick;
        }

        /// <summary>
        /// 每次 <see cref="Continue"/> 之后，第一个 Tick 之前发生
        /// </summary>
        public event EventHandler BeforeFirstTick;

        /// <summary>
        /// 每走一个 MIDI Tick 发生一次
        /// </summary>
        public event EventHandler Tick;

        /// <summary>
        /// 当前 Tick
        /// </summary>
        public int Ticks
        {
            get => _ticks;
            set => SetTicks(value);
        }

        /// <summary>
        /// 每四分音符的 Tick 数
        /// </summary>
        public int MidiPpqn
        {
            get => _midiPpqn;
            set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException(nameof(value));
                _midiPpqn = value;
            }
        }

        /// <summary>
        /// 当前速度（每四分音符的微秒数）
        /// </summary>
        public int Tempo => _tempo;

        /// <summary>
        /// 把时钟移到指定的 Tick，丢弃不足一个 Tick 的余量
        /// </summary>
        public void SetTicks(int ticks)
        {
            if (ticks < 0) throw new ArgumentOutOfRangeException(nameof(ticks));
            lock (_lock)
            {
                _ticks = ticks;
                _pendingTicks = 0;
            }
        }

        /// <summary>
        /// 从当前 Tick 开始（或继续）走时
        /// </summary>
        public void Continue()
        {
            lock (_lock) _isFirstTick = true;
            _timer.Start();
        }

        /// <summary>
        /// 停止走时，保留当前 Tick
        /// </summary>
        public void Stop() => _timer.Stop();

        /// <summary>
        /// 处理元事件：速度事件改变走时的快慢，其它元事件不影响时钟
        /// </summary>
        public void Process(MidiMetaMessage midiMetaMessage)
        {
            if (midiMetaMessage == null) throw new ArgumentNullException(nameof(midiMetaMessage));
            if (midiMetaMessage.MidiMetaMessageType != MidiMetaMessageType.Tempo) return;
            lock (_lock) _tempo = new MidiTempoChangeBuild(midiMetaMessage).MidiTempo;
        }

        public void Dispose()
        {
            _timer.Tick -= TimerOnTick;
            _timer.Dispose();
        }

        private void TimerOnTick(object sender, EventArgs e)
        {
            int count;
            bool isFirstTick;
            lock (_lock)
            {
                // ticks per millisecond = PPQN * 1000 / tempo (µs per quarter note); the remainder
                // is kept in units of PPQN * µs so no fraction is lost.
                _pendingTicks += (long) _timer.Period * 1000 * _midiPpqn;
                count = (int) (_pendingTicks / _tempo);
                _pendingTicks %= _tempo;
                isFirstTick = _isFirstTick && count > 0;
                if (isFirstTick) _isFirstTick = false;
            }

            if (isFirstTick) BeforeFirstTick?.Invoke(this, EventArgs.Empty);
            for (var i = 0; i < count; i++)
            {
                lock (_lock) _ticks++;
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
