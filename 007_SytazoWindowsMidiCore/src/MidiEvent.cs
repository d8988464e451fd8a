using System;
using System.Collections.Generic;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// One timed event in a track's doubly linked event list; equality compares start ticks and
    /// message but not owner, and the hash code likewise leaves out the owner.
    /// </summary>
    public class MidiEvent
    {
        #region Constructor

        /// <summary>
        /// Construction is internal, so events are only created by code in this library; a null
        /// owner or message, or negative start ticks, throws.
        /// </summary>
        internal MidiEvent(MidiTrackChunk ownerMidiTrackChunk, int absoluteStartTicks, IMidiMessage iMidiMessage)
        {
            MidiEventOwner = ownerMidiTrackChunk ?? throw new ArgumentNullException(nameof(ownerMidiTrackChunk));
            if (absoluteStartTicks < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(absoluteStartTicks));
            }
            MidiMessage = iMidiMessage ?? throw new ArgumentNullException(nameof(iMidiMessage));

            AbsoluteStartTicks = absoluteStartTicks;
        }

        #endregion

        #region Propertys And Fields

        /// <summary>
        /// Midi事件所有者。
        /// </summary>
        public MidiTrackChunk MidiEventOwner { get; }

        /// <summary>
        /// Midi事件绝对起始Ticks。
        /// </summary>
        public int AbsoluteStartTicks { get; protected set; }

        /// <summary>
        /// Midi事件相对起始Ticks。
        /// </summary>
        public int RelativeStartTicks => this.PreviousMidiEvent == null ? AbsoluteStartTicks : AbsoluteStartTicks - PreviousMidiEvent.AbsoluteStartTicks;

        /// <summary>
        /// Midi事件消息体。
        /// </summary>
        public IMidiMessage MidiMessage { get; }

        /// <summary>
        /// Midi事件前一个事件。
        /// </summary>
        public MidiEvent PreviousMidiEvent { get; set; }

        /// <summary>
        /// Midi事件下一个事件。
        /// </summary>
        public MidiEvent NextMidiEvent { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// 获取Midi事件的字节数组表示（带时间值）。
        /// </summary>
        /// <returns>Midi事件的字节数组表示（带时间值）。</returns>
        public byte[] GetMidiEventByteArrayWithTime()
        {
            List<byte> bytes = new List<byte>();

            // The delta time must precede the message bytes, because that is the order a track
            // chunk stores them in.
            bytes.AddRange(this.GetMidiEventDeltaTicksByteArray());
            bytes.AddRange(this.GetMidiEventBodyByteArray());

            return bytes.ToArray();
        }

        /// <summary>
        /// 获取Midi事件相对起始ticks的字节数组表示。
        /// </summary>
        /// <returns>Midi事件相对起始ticks的字节数组表示。</returns>
        public byte[] GetMidiEventDeltaTicksByteArray()
        {
            // Encoded as a MIDI variable-length quantity, so a delta of 0 to 127 takes one byte
            // and larger deltas take more.
            return MidiVaribleLengthValue.ConvertIntToMidiVaribleLengthValue(RelativeStartTicks);
        }

        /// <summary>
        /// 获取Midi事件体消息的字节数组表示。
        /// </summary>
        /// <returns>Midi事件体消息的字节数组表示。</returns>
        public byte[] GetMidiEventBodyByteArray()
        {
            return MidiMessage.GetMessageByteArray();
        }

        #endregion

        #region Object Override  Methods

        /// <summary>
        /// 确定指定的Object是否等于当前的Object。
        /// </summary>
        /// <returns>如果指定的Object等于当前的Object，则为true；否则为false。</returns>
        /// <param name="obj">与当前对象进行比较的对象。</param>
        public override bool Equals(object obj)
        {
            var iMidiEventValue = obj as MidiEvent;
            // The cast to object forces a reference comparison; the overloaded == would call back
            // into Equals.
            if ((object)iMidiEventValue == null) return false;

            if (iMidiEventValue.AbsoluteStartTicks != this.AbsoluteStartTicks) return false;
            // This uses the overloaded message operator, which compares by value through Equals.
            if (iMidiEventValue.MidiMessage != this.MidiMessage) return false;

            return true;
        }

        /// <summary>
        /// 用作特定类型的哈希函数。
        /// </summary>
        /// <returns>当前<see cref="T:System.Object" />的哈希代码。</returns>
        public override int GetHashCode()
        {
            // The owner is left out, because Equals ignores the owner.
            return this.MidiMessage.GetHashCode() ^ this.AbsoluteStartTicks;
        }

        #endregion

        #region Operator Overload

        /// <summary>
        /// 判断两个对象是否相等。
        /// </summary>
        /// <param name="x">音符事件A。</param>
        /// <param name="y">音符事件B。</param>
        /// <returns>如果两个对象相等则为 true；否则为 false。</returns>
        public static bool operator ==(MidiEvent x, MidiEvent y)
        {
            // Static object.Equals handles null on either side before it calls the override.
            return Equals(x, y);
        }

        /// <summary>
        /// 判断两个对象是否不相等。
        /// </summary>
        /// <param name="x">音符事件A。</param>
        /// <param name="y">音符事件B。</param>
        /// <returns>如果两个对象不相等则为 true；否则为 false。</returns>
        public static bool operator !=(MidiEvent x, MidiEvent y)
        {
            return !(x == y);
        }

        #endregion
    }
}
