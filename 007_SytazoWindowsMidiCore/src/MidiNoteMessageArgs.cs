namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// MIDI 音符事件参数。
	/// </summary>
	public class MidiNoteMessageArgs : MidiMessageArgs<MidiNoteMessage>
	{
        /// <summary>
        /// 创建MIDI音符事件参数实例。
        /// </summary>
        /// <param name="midiMessage">MIDI音符事件参数</param>
        public MidiNoteMessageArgs(MidiNoteMessage midiMessage) : base(midiMessage)
        {
        }
    }
}
