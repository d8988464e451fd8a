namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// MIDI 系统信息事件参数。
	/// </summary>
	public class MidiSystemInfoMessageArgs : MidiMessageArgs<MidiSystemInfoMessage>
	{
        /// <summary>
        /// 创建 MIDI 系统信息事件参数。
        /// </summary>
        /// <param name="midiMessage">MIDI 系统信息消息。</param>
        public MidiSystemInfoMessageArgs(MidiSystemInfoMessage midiMessage) : base(midiMessage)
        {
        }
	}
}
