namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// MIDI 系统公共事件参数。
	/// </summary>
	public class MidiSystemCommonMessageArgs : MidiMessageArgs<MidiSystemCommonMessage>
    {
        /// <summary>
        /// 创建 MIDI 系统公共事件参数。
        /// </summary>
        /// <param name="midiMessage">MIDI 系统公共消息。</param>
        public MidiSystemCommonMessageArgs(MidiSystemCommonMessage midiMessage) : base(midiMessage)
        {
        }
    }
}
