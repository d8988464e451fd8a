using System;
using System.Collections;

namespace Sytazo.Windows.MidiCore
{

    /// <summary>
    /// Midi事件追踪参数。
    /// </summary>
    public class MidiChasedArgs : EventArgs
	{
        /// <summary>
        /// 创建Midi事件追踪参数实例。
        /// </summary>
        /// <param name="msgs">消息集合。</param>
        public MidiChasedArgs(ICollection msgs)
		{
			// The reference is stored as given; null is accepted.
			this.Msgs = msgs;
		}

		/// <summary>
		/// 消息集合。
		/// </summary>
		public ICollection Msgs { get; }
    }
}
