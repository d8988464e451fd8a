namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// 系统实时事件参数类。
	/// </summary>
	public class MidiSystemRealTimeMessageArgs : MidiMessageArgs<MidiSystemRealTimeMessage>
	{
        /// <summary>
        /// 创建 MIDI 系统实时事件参数。
        /// </summary>
        /// <param name="midiMessage">MIDI 消息体。</param>
        public MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage midiMessage) : base(midiMessage)
		{
		}

		/// <summary>
		/// Start 事件参数相当便利。
		/// </summary>
        public static MidiSystemRealTimeMessageArgs Start => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.StartMessage);

        /// <summary>
		/// Continue 事件参数相当便利。
		/// </summary>
		public static MidiSystemRealTimeMessageArgs Continue => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.ContinueMessage);

        /// <summary>
        /// Stop 事件参数相当便利。
		/// </summary>
        public static MidiSystemRealTimeMessageArgs Stop => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.StopMessage);

        /// <summary>
        /// Clock 事件参数相当便利。
		/// </summary>
		public static MidiSystemRealTimeMessageArgs Clock => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.ClockMessage);

        /// <summary>
        /// Tick 事件参数相当便利。
		/// </summary>
		public static MidiSystemRealTimeMessageArgs Tick => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.TickMessage);

        /// <summary>
        /// Active 事件参数相当便利。
		/// </summary>
		public static MidiSystemRealTimeMessageArgs Active => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.ActiveSenseMessage);

        /// <summary>
        /// Reset 事件参数相当便利。
		/// </summary>
		public static MidiSystemRealTimeMessageArgs Reset => new MidiSystemRealTimeMessageArgs(MidiSystemRealTimeMessage.ResetMessage);
	}
}
