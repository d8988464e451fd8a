/*
 * Mutable record of one note, holding its number, channel, start time and duration, with no range
 * checks on any of them.
 */
using System;

namespace Sytazo.Windows.MidiCore
{
    public class MidiNote
    {
        private int _note;

        private int _startTicks;

        private int _duration;

        private int _channel;

        public int Note
        {
            get => _note;
            set => _note = value;
        }

        public int StartTicks
        {
            get => _startTicks;
            set => _startTicks = value;
        }

        public int Duration
        {
            get => _duration;
            set => _duration = value;
        }

        public int Channel
        {
            get => _channel;
            set => _channel = value;
        }

        public override string ToString()
        {
            // Builds a one-line summary that labels each of the four values.
            return String.Format($"通道：{Channel}, 音符：{Note}, 开始时间：{StartTicks}, 持续时间：{Duration}");
        }
    }
}
