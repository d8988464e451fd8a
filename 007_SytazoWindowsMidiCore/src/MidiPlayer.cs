/*
 * Plays a MIDI file through an output device by letting a clock drive one tick iterator per track.
 * Load parses the file in a sequencer, and its completion sets IsReady and raises LoadCompleted.
 * Play and Resume build one enumerator per track starting at Position, and every clock tick
 * advances them all by one step on the WPF dispatcher thread. The iterators push messages into the
 * shared dispatcher and chaser, whose events send them to the device; note messages also go to the
 * stopper so that Pause can release held notes. Pause, Stop and Position changes all go through
 * the reentrant _operaLock. EndOfTrack meta messages count down the tracks, and the last one stops
 * playback and raises PlayingCompleted.
 */
using Sytazo.Diagnostics.Annotations;
using Sytazo.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Sytazo.Windows.MidiCore.MidiClock;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 表示一个Midi播放器
    /// </summary>
    public class MidiPlayer : IMidiPlayer
    {
        #region Private Field


        private readonly MidiOutDevice _midiOutDevice;
        private PlayerState _playerState;

        private bool _isReady;
        private EventHandler<LoadMidiEventArg> _loadCompleted;
        private EventHandler _playingCompleted;
        private int _volume;
        private bool _isDisposed;
        /// <summary>
        /// Number of tracks that have not yet reached EndOfTrack; it is reloaded from the sequencer
        /// on every Play or Resume.
        /// </summary>
        private int _midiTracksCount;

        private MidiSequencer _sequencer;

        private readonly MidiInternalClock _internalClock = new MidiInternalClock();
        private readonly MidiChannelChaser _channelChaser = new MidiChannelChaser();
        private readonly MidiChannelStopper _channelStopper = new MidiChannelStopper();
        private readonly MidiDispatcherMessage _dispatcherMessage = new MidiDispatcherMessage();
        /// <summary>
        /// One enumerator per track, advanced once per clock tick; it is rebuilt from Position by
        /// ExecutePlayOperation.
        /// </summary>
        private readonly List<IEnumerator<int>> _enumerates = new List<IEnumerator<int>>();

        private readonly object _operaLock = new object();


        #endregion


        /// <summary>
        /// 初始化MidiPlayer
        /// </summary>
        public MidiPlayer()
        {
            // Always opens output device 0.
            _midiOutDevice = new MidiOutDevice(0u);
            PlayerState = PlayerState.Stop;
            _dispatcherMessage.MidiMetaMsgDispatched += MidiDispatcherMsgOnMidiMetaMsgDispatched;
            // This handler is attached before the player's own send handler below, so the stopper
            // records each note before it is sent to the device.
            _dispatcherMessage.MidiNoteMsgDispatched += MidiDispatcherMsgOnMidiNoteMsgDispatched;
            _internalClock.BeforeFirstTick += MidiInternalClockOnBeforeFirstTick;
            _internalClock.Tick += MidiInternalClockOnTick;

            // Attaching to the player's own forwarding events actually subscribes these handlers
            // to the dispatcher, chaser and stopper events, so their messages reach the output
            // device.
            MidiNoteMsgPlayed += OnMidiNoteMsgPlayed;
            MidiChasePlayed += OnMidiChasePlayed;
            MidiStopperMsgPlayed += OnMidiStopperMsgPlayed;
            // TimeSpan(100) is 100 ticks of 100 ns, that is 10 µs, which the dispatcher timer runs
            // as often as it can.
            _parseTimer = new DispatcherTimer {Interval = new TimeSpan(100)};
            _parseTimer.Tick += ParseTimerOnTick;
            // Sends the initial volume right away, so the device is opened before anything is
            // played.
            SetVolume(127);
        }

        /// <summary>
        /// 音量
        /// </summary>
        public int Volume
        {
            get => _volume;
            set => SetVolume(value);
        }

        /// <summary>
        /// 用于播放的MidiOutDevice
        /// </summary>
        public MidiOutDevice MidiOutDevice => _midiOutDevice;

        /// <summary>
        /// MidiSequencer
        /// </summary>
        public MidiSequencer MidiSequencer
        {
            get => _sequencer;
            set
            {
                if (value == null) throw new NullReferenceException(nameof(value));
                // The property is read before the lock is taken, so any exception its getter
                // throws leaves the player untouched and not paused.
                var _ = value.MidiSequenceType;
                lock (_operaLock)
                {
                    Pause();
                    _sequencer = value;
                }
            }
        }

        /// <summary>
        /// 当前Tick
        /// </summary>
        public int Ticks
        {
            get => _internalClock.Ticks;
            set => _internalClock.Ticks = value;
        }

        /// <summary>
        /// 当前进度位置
        /// </summary>
        public int Position
        {
            get
            {
                ValidataDisposed();
                return _internalClock.Ticks;
            }
            // Playback is paused, which also releases sounding notes, then moved, and resumed only
            // if it was playing beforehand. When the player is already paused or stopped, only the
            // tick count changes.
            set
            {
                ValidataDisposed();

                if (value < 0) throw new IndexOutOfRangeException(nameof(value));
                bool isPlaying;
                lock (_operaLock)
                {
                    isPlaying = (PlayerState == PlayerState.Playing);
                    Pause();
                    _internalClock.SetTicks(value);
                }

                lock (_operaLock)
                {
                    if (isPlaying) Resume();
                }
            }
        }

        /// <summary>
        /// 播放器的状态
        /// </summary>
        public PlayerState PlayerState
        {
            get => _playerState;
            private set => _playerState = value;
        }

        /// <summary>
        /// Midi文件是否完成解析
        /// </summary>
        public bool IsReady
        {
            get => _isReady;
            private set => _isReady = value;
        }

        /// <summary>
        /// 加载Midi文件
        /// </summary>
        /// <param name="midiFilePath">文件路径</param>
        public void Load([NotNull]string midiFilePath)
        {
            if (midiFilePath == null) throw new ArgumentNullException(nameof(midiFilePath));
            // The check happens before IsReady is cleared, so a missing file leaves a loaded
            // player usable.
            if (!File.Exists(midiFilePath)) throw new FileNotFoundException(midiFilePath);

            IsReady = false;
            Stop();
            // A MidiFile is built and discarded; if its constructor throws, Load stops before the
            // current sequencer is replaced.
            _ = new MidiFile(midiFilePath);
#pragma warning disable 618
            // Detaching from the previous sequencer keeps a late parse completion from it from
            // setting IsReady for the new file.
            if (_sequencer != null) _sequencer.ParseCompleted -= MidiSequencerOnParseCompleted;
#pragma warning restore 618
            _parseTimer.Start();
            _sequencer = new MidiSequencer();
            _sequencer.ParseCompleted += MidiSequencerOnParseCompleted;
            _sequencer.BackgroundWorkerOnDoWorkAsync(midiFilePath);
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            // Play only starts from the stopped state after parsing has finished; to continue from
            // a pause, use Resume.
            if (PlayerState != PlayerState.Stop) return;
            if (!IsReady) return;
            ValidataDisposed();
            lock (_operaLock)
            {
                Stop();
                ExecutePlayOperation();
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            if (PlayerState != PlayerState.Playing) return;
            ValidataDisposed();
            lock (_operaLock)
            {
                // The clock is stopped before the stopper releases notes, so no tick can start a
                // new note after the release batch is built.
                _internalClock.Stop();
                _channelStopper.AllSoundOff();
                PlayerState = PlayerState.Paused;
            }
        }

        /// <summary>
        /// 继续播放
        /// </summary>
        public void Resume()
        {
            if (PlayerState != PlayerState.Paused) return;
            ValidataDisposed();
            if (_sequencer == null) return;
            lock (_operaLock)
            {
                // Rebuilds every track enumerator from the current Position, so playback continues
                // from the tick where it was paused.
                ExecutePlayOperation();
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if (PlayerState == PlayerState.Stop) return;
            lock (_operaLock)
            {
                // Pause leaves the state as Paused, so the Position setter below only rewinds the
                // clock to 0 without resuming; the state becomes Stop afterwards.
                Pause();
                Position = 0;
                PlayerState = PlayerState.Stop;
            }
        }



        /// <summary>
        /// 释放所有的资源
        /// </summary>
        public void Close()
        {
            lock (_operaLock)
            {
                Stop();
                MidiOutDevice.Close();
            }
        }

        /// <summary>
        /// 处理按键按下的消息
        /// </summary>
        /// <param name="note">Midi Note</param>
        public void HandleKeyDownMsg(int note)
        {
            // The note is shifted into the second byte and added to the constant and the low byte
            // 144. For note 60: 8323072 + 15360 + 144 = 8338576. The constant 8323072 equals 127
            // << 16. The message goes straight to the device and not through the dispatcher, so
            // the stopper never records it and AllSoundOff does not release it.
            var message = (uint)(8323072 + (note << 8) + 144);
            MidiOutDevice.Send(new MidiNoteMessage(message));
        }

        /// <summary>
        ///  处理按键抬起的消息
        /// </summary>
        /// <param name="note">Midi Note</param>
        public void HandleKeyUpMsg(int note)
        {
            // Built the same way as the key-down message, except that the low byte is 128.
            var message = (uint)(8323072 + (note << 8) + 128);
            MidiOutDevice.Send(new MidiNoteMessage(message));
        }


        public event EventHandler<LoadMidiEventArg> LoadCompleted
        {
            add => _loadCompleted += value;
            remove => _loadCompleted -= value;
        }

        public event EventHandler PlayingCompleted
        {
            add => _playingCompleted += value;
            remove => _playingCompleted -= value;
        }

        /// <summary>
        /// These events forward to the inner components, so handlers attached here receive the same
        /// events the player itself uses.
        /// </summary>
        public event EventHandler<MidiNoteMessageArgs> MidiNoteMsgPlayed
        {
            add => _dispatcherMessage.MidiNoteMsgDispatched += value;
            remove => _dispatcherMessage.MidiNoteMsgDispatched -= value;
        }

        public event EventHandler<MidiSystemInfoMessageArgs> MidiSysInfoMsgPlayed
        {
            add => _dispatcherMessage.MidiSysInfoMsgDispatched += value;
            remove => _dispatcherMessage.MidiSysInfoMsgDispatched -= value;
        }

        public event EventHandler<MidiMetaMessageArgs> MidiMetaMsgPlayed
        {
            add => _dispatcherMessage.MidiMetaMsgDispatched += value;
            remove => _dispatcherMessage.MidiMetaMsgDispatched -= value;
        }

        public event EventHandler<MidiChasedArgs> MidiChasePlayed
        {
            add => _channelChaser.MidiChased += value;
            remove => _channelChaser.MidiChased -= value;
        }

        public event EventHandler<MidiStopperArgs> MidiStopperMsgPlayed
        {
            add => _channelStopper.Stopped += value;
            remove => _channelStopper.Stopped -= value;
        }

        #region Private Method

        private void SetVolume(int volume)
        {
            // The value goes into the third byte above 0x7 in the second byte and 0xB0 in the low
            // byte. For 127: 8323072 + 1792 + 176 = 8325040.
            if (volume < 0 || volume > 255) throw new ArgumentOutOfRangeException(nameof(volume));
            _volume = volume;
            var msg = (uint)((volume << 16) + (0x7 * 256) + 0xB0);
            MidiOutDevice.Send(new MidiNoteMessage(msg));
        }

        private void MidiInternalClockOnBeforeFirstTick(object sender, EventArgs e)
        {
            // The stored volume is sent again just before the first tick of each clock run, so
            // every run of playback starts at the current volume.
            SetVolume(_volume);
        }

        protected virtual void OnPlayingCompleted(EventArgs e)
        {
            _playingCompleted?.Invoke(this, e);
        }

        protected virtual void Dispose(bool isDisposed)
        {
            // Only the disposing path does anything; called with false, this method returns at
            // once.
            if (!isDisposed) return;
            lock (_operaLock)
            {
                Stop();
                _internalClock.Dispose();
                _midiOutDevice.Close();
                _isDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        private void ExecutePlayOperation()
        {
            _enumerates.Clear();
            foreach (MidiTrackChunk chunk in _sequencer)
                _enumerates.Add(chunk.TickIterator(Position, _channelChaser, _dispatcherMessage).GetEnumerator());
            _midiTracksCount = _sequencer.Count;
            PlayerState = PlayerState.Playing;
            // The clock's PPQN is taken from the sequencer's MIDI division before the clock
            // continues.
            _internalClock.MidiPpqn = _sequencer.MidiDivision;
            _internalClock.Continue();
        }


        private readonly DispatcherTimer _parseTimer;

        private void MidiSequencerOnParseCompleted(object sender, LoadMidiEventArg e)
        {
            IsReady = true;
            _loadCompleted?.Invoke(this, e);
        }

        private void OnMidiStopperMsgPlayed(object sender, MidiStopperArgs e)
        {
            // Sends the release batch built by AllSoundOff, in the order it was built: each
            // channel's note-offs first, then its controller messages.
            foreach (MidiNoteMessage msg in e.MessageCollection)
            {
                MidiOutDevice.Send(msg);
            }
        }

        private void OnMidiNoteMsgPlayed(object sender, MidiNoteMessageArgs midiNoteMessageArgs)
        {
            MidiOutDevice.Send(midiNoteMessageArgs.MidiMessage);
        }

        private void OnMidiChasePlayed(object sender, MidiChasedArgs midiChasedArgs)
        {
            foreach (MidiNoteMessage node in midiChasedArgs.Msgs)
                MidiOutDevice.Send(node);
        }

        private void ParseTimerOnTick(object sender, EventArgs e)
        {
            if (IsReady)
            {
                _parseTimer.Stop();
            }
        }

        private void ValidataDisposed()
        {
            if (_isDisposed) return;
        }

        #endregion

        #region Event Handler

        private void MidiInternalClockOnTick(object sender, EventArgs eventArgs)
        {
            //触发了时钟中断 
            try
            {
                if (PlayerState != PlayerState.Playing) return;
                    // Invoke blocks the clock thread until every track has advanced by one step on
                    // the UI thread. A finished enumerator's false result is ignored, so finished
                    // tracks simply stay idle.
                    Application.Current.Dispatcher.Invoke(new Action(() => {
                        foreach (var enumerate in _enumerates)
                        {
                            enumerate.MoveNext();
                        }
                    }));
            }
            catch (Exception e)
            {
                // Any exception, including one from a missing Application.Current, is logged and
                // swallowed, so a single bad tick does not stop the clock.
                Log.Error("MidiInternalClockOnTick 时钟异常", e);
            }

        }

        private void MidiDispatcherMsgOnMidiNoteMsgDispatched(object sender,
            MidiNoteMessageArgs midiNoteMessageArgs)
        {
            _channelStopper.Process(midiNoteMessageArgs.MidiMessage);
        }

        private void MidiDispatcherMsgOnMidiMetaMsgDispatched(object o, MidiMetaMessageArgs midiMetaMessageArgs)
        {
            if (midiMetaMessageArgs.MidiMessage.MidiMetaMessageType == MidiMetaMessageType.EndOfTrack)
            {
                // With 3 tracks, the first two EndOfTrack messages bring the count to 2 and then 1
                // and return; the third brings it to 0, stops playback and raises PlayingCompleted
                // with the meta args.
                _midiTracksCount--;
                if (_midiTracksCount != 0) return;
                Stop();
                OnPlayingCompleted(midiMetaMessageArgs);
            }
            else
            {
                // All other meta messages go to the clock's Process method.
                _internalClock.Process(midiMetaMessageArgs.MidiMessage);
            }
        }


        #endregion
    }
}
