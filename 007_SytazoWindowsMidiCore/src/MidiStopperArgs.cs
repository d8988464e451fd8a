using System;
using System.Collections;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
	/// Midi 停止事件参数。
	/// </summary>
	public class MidiStopperArgs : EventArgs
	{
        /// <summary>
        /// 创建 Midi 停止事件参数。
        /// </summary>
        /// <param name="messageCollection">消息列表。</param>
        public MidiStopperArgs(ICollection messageCollection)
		{
			// The reference is stored as given; null is accepted.
			this.MessageCollection = messageCollection;
		}

		/// <summary>
		/// 消息列表。
		/// </summary>
		public ICollection MessageCollection { get; }
    }
}
