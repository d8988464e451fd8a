using System.Collections.Generic;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi消息体抽象基类。
    /// </summary>
    public abstract class MidiMessageBase : IMidiMessage
    {
        #region Constructor

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="messageType">Midi消息体类型。</param>
        protected MidiMessageBase(MidiMessageType messageType)
        {
            MidiMessageType = messageType;
        }
        #endregion

        #region Propertys And Fields
        /// <summary>
        /// Midi消息长度。
        /// </summary>
        public int MessageLength => GetMessageByteArray().Length;

        private int _deltaFrames;
        /// <summary>
        /// Delta Frames
        /// </summary>
        public int DeltaFrames
        {
            get { return _deltaFrames; }
            set { _deltaFrames = value; }
        }

        /// <summary>
        /// Midi消息体类型。
        /// </summary>
        public MidiMessageType MidiMessageType { get; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Get MIDI Header byte-array.
        /// </summary>
        public abstract byte[] GetHeadByteArray();

        /// <summary>
        /// Get MIDI Body byte-array.
        /// </summary>
        /// <returns></returns>
        public abstract byte[] GetBodyByteArray();

        /// <summary>
        /// Get MIDI message's byte-array.
        /// </summary>
        /// <returns></returns>
        public virtual byte[] GetMessageByteArray()
        {
            // The head bytes come before the body bytes, and this order is the wire format.
            List<byte> bytes = new List<byte>();

            bytes.AddRange(GetHeadByteArray());
            bytes.AddRange(GetBodyByteArray());

            return bytes.ToArray();
        }

        /// <summary>
        /// 判断两个对象是否相等。
        /// </summary>
        /// <param name="obj">对比对象。</param>
        /// <returns>如果两个对象相等则为 true；否则为 false。</returns>
        public abstract override bool Equals(object obj);

        /// <summary>
        /// 用作特定类型的哈希函数。
        /// </summary>
        /// <returns>当前<see cref="T:System.Object" />的哈希代码。</returns>
        public abstract override int GetHashCode();

        /// <summary>
        /// 判断两个对象是否相等。
        /// </summary>
        /// <param name="x">音符事件A。</param>
        /// <param name="y">音符事件B。</param>
        /// <returns>如果两个对象相等则为 true；否则为 false。</returns>
        public static bool operator ==(MidiMessageBase x, MidiMessageBase y)
        {
            // Static object.Equals handles nulls, so comparing two nulls gives true.
            return Equals(x, y);
        }

        /// <summary>
        /// 判断两个对象是否不相等。
        /// </summary>
        /// <param name="x">音符事件A。</param>
        /// <param name="y">音符事件B。</param>
        /// <returns>如果两个对象不相等则为 true；否则为 false。</returns>
        public static bool operator !=(MidiMessageBase x, MidiMessageBase y)
        {
            return !(x == y);
        }
        #endregion
    }
}
