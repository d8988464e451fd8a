/*
 * Base for messages packed into one 32-bit value, with the status byte in bits 0–7, the first data
 * byte in bits 8–15 and the second from bit 16 up. Static getters and setters let builders edit a
 * raw value without creating a message, and the instance members read the value fixed at
 * construction. Equality and hashing use that value alone.
 */
namespace Sytazo.Windows.MidiCore
{
    // 标准格式的短消息
    // 注：Midi 消息结构可能包含多个 MidiShortMessage
    // 但是其数据仅在自己的 Message 中解析
    // 例如：
    // Midi 系统通讯中，SysEx 中是否可能存在多个 MidiShortMessage 存在
    // 此处没有处理
    public abstract class MidiShortMessage : MidiMessageBase, IMidiMessage
    {
        // 长度固定
        public const int MessageDataMaxValue = 0x7F; // 127
        public const int MessageStatusCodeMaxValue = 0xFF; // 255

        private readonly uint _message;

        private const uint StatusMask = 0b0000_0000__0000_0000__0000_0000__1111_1111;
        // 高位 3 字节为 data 位
        protected const uint DataMask = 0b1111_1111__1111_1111__1111_1111__0000_0000;
        private const uint Data1Mask = 0b0000_0000__0000_0000__1111_1111__0000_0000;
        /// <summary>
        /// Covers bits 16–31: SetData2 clears all of them, while GetData2 keeps only bits 16–23
        /// through its byte cast.
        /// </summary>
        private const uint Data2Mask = 0b1111_1111__1111_1111__0000_0000__0000_0000;

        protected MidiShortMessage(MidiMessageType midiMessageType, uint message) :
            base(midiMessageType)
        {
            _message = message;
        }
        
        protected MidiShortMessage(MidiMessageType midiMessageType, byte statusCodeMask, byte data1, byte data2) :
            base(midiMessageType)
        {
            _message = BuildIntMessage(statusCodeMask, data1, data2);
        }
        
        internal static uint SetStatusCode(uint message, byte statusCode)
        {
            // Keeps the data bits and ORs in the new status; DataMask excludes bits 0–7, so the
            // old status is dropped.
            return (message & DataMask) | statusCode;
        }

        internal static uint SetData1(uint message, byte data)
        {
            return (message & ~Data1Mask) | ((uint)data << 8);
        }
        
        internal static uint SetData2(uint message, byte data)
        {
            return (message & ~Data2Mask) | ((uint)data << (8 * 2));
        }

        internal static byte GetStatusCode(uint message) => (byte)(message & StatusMask);

        internal static byte GetData1(uint message) => (byte)((message & Data1Mask) >> 8);

        internal static byte GetData2(uint message) => (byte)((message & Data2Mask) >> (8 * 2));

        public sealed override byte[] GetHeadByteArray()
        {
            return new[] { GetStatusCode(IntMessage)};
        }

        public sealed override byte[] GetBodyByteArray()
        {
            // Program change, channel aftertouch, MTC and song select carry one data byte; tune
            // request and real-time messages none.
            var statusCode = GetStatusCode(IntMessage);
            // Example: 0xC5 & 0xE0 is 0xC0, giving one byte; 0xB0 & 0xE0 is 0xA0, giving two; 0xF2
            // gives two and 0xF8 none.
            var dataLength = statusCode >= 0xF6 ? 0 : statusCode is 0xF1 or 0xF3 || (statusCode & 0xE0) == 0xC0 ? 1 : 2;
            // Both data bytes are read and then cut to the computed count, so data bits that are
            // not used never appear in the body.
            return new[] { GetData1(IntMessage), GetData2(IntMessage) }.Take(dataLength).ToArray();
        }

        public sealed override bool Equals(object obj)
        {
            var message = obj as MidiShortMessage;
            // Compares only the packed value, so messages of different subclasses that share a
            // value are equal.
            return message is not null && message.IntMessage == this.IntMessage;
        }

        public sealed override int GetHashCode()
        {
            // The value is cast to int, so a value with its top bit set gives a negative hash.
            return (int) IntMessage;
        }

        public uint IntMessage => _message;
        public byte Data1 => GetData1(IntMessage);
        public byte Data2 => GetData2(IntMessage);

        private static uint BuildIntMessage(byte statusCode, byte data1, byte data2)
        {
            // Example: status 0x90, data1 60 (0x3C) and data2 100 (0x64) pack to 0x00643C90.
            return SetData2(SetData1(SetStatusCode(0, statusCode), data1), data2);
        }
    }
}
