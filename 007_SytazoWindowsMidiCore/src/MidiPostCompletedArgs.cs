using System;
using System.ComponentModel;
using System.Threading;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// Midi Post Completed 事件参数。
	/// </summary>
	public class MidiPostCompletedArgs : AsyncCompletedEventArgs
	{
        /// <summary>
        /// 创建Midi Post Completed 事件参数。
        /// </summary>
        /// <param name="callback">回调。</param>
        /// <param name="err">错误。</param>
        /// <param name="state">状态。</param>
        public MidiPostCompletedArgs(SendOrPostCallback callback, Exception err, object state)
			: base(err, false, state)
		{
			// The callback is kept for the event handler to use; the error and state go to the
			// base class.
			this.MidiSendOrPostCallback = callback;
		}

		/// <summary>
		/// Midi SendOrPostCallback 事件参数。
		/// </summary>
		public SendOrPostCallback MidiSendOrPostCallback { get; }
	}
}
