using System;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi消息事件参数泛型。
    /// </summary>
    /// <typeparam name="TMidiMessage">Midi消息体</typeparam>
    public class MidiMessageArgs<TMidiMessage> : EventArgs
        where TMidiMessage : MidiMessageBase
    {
        /// <summary>
        /// 创建Midi消息事件参数泛型实例。
        /// </summary>
        /// <param name="midiMessage">消息参数。</param>
        public MidiMessageArgs(TMidiMessage midiMessage)
        {
            // Null is accepted and stored.
            this.MidiMessage = midiMessage;
        }

        /// <summary>
        /// Midi消息。
        /// </summary>
        public TMidiMessage MidiMessage { get; }
    }
}
