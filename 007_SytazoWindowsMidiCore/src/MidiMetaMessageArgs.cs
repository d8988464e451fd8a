namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// MIDI 元事件参数。
	/// </summary>
	public class MidiMetaMessageArgs : MidiMessageArgs<MidiMetaMessage>
	{
        /// <summary>
        /// 创建 MIDI 元事件参数。
        /// </summary>
        /// <param name="midiMessage">MIDI 元消息。</param>
        public MidiMetaMessageArgs(MidiMetaMessage midiMessage) : base(midiMessage)
        {
        }
	}
}
