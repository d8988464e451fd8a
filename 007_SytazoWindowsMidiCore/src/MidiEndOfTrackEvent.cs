namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 音轨末端事件
    /// </summary>
    public class MidiEndOfTrackEvent: MidiEvent
    {
        /// <summary>
        /// 使用指定的参数初始化 <see cref="MidiEndOfTrackEvent"/> 类的新实例
        /// </summary>
        /// <param name="ownerMidiTrackChunk">当前实例归属的 MIDI 音轨</param>
        /// <param name="absoluteStartTicks">当前实例在当前音轨上自 0 时间点开始的相对开始时间点</param>
        internal MidiEndOfTrackEvent(MidiTrackChunk ownerMidiTrackChunk, int absoluteStartTicks) : base(ownerMidiTrackChunk, absoluteStartTicks, MidiMetaMessage.MidiMetaEndTrackMessage)
        {
            // The position starts at the tick passed in.
            // MidiTrackChunk.Insert then moves it forward.
            AbsoluteStartTicks = absoluteStartTicks;
        }
        
        /// <summary>
        /// 设置当前 <see cref="MidiEvent"/> 在 <see cref="MidiTrackChunk"/> 中的绝对位置
        /// </summary>
        /// <param name="absoluteStartTicks">该实例在 <see cref="MidiTrackChunk"/> 上自绝对位置 0 时间点开始的相对开始时间</param>
        public void SetMidiEventAbsoluteStartTicks(int absoluteStartTicks)
        {
            AbsoluteStartTicks = absoluteStartTicks;
        }

    }
}
