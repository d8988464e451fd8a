/*
 * Wraps a system exclusive message as a raw byte array that must start with 0xF0 and end with
 * 0xF7. The array is kept as passed. The head is its first byte and the body is everything between
 * the two framing bytes. Equality, hashing and enumeration all cover the full array, markers
 * included.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class MidiSystemInfoMessage : MidiMessageBase, IMidiMessage, IEnumerable
    {
        public const byte MidiSystemInfoBeginByte = 0xF0;

        public const byte MidiSystemInfoEndByte = 0xF7;

        public const int SystemChannelMaxValue = 0x7F; // 127
        
        private readonly byte[] _systemInfoByteArray;
        
        public MidiSystemInfoMessage(byte[] midiSystemInfoMessageByteArray) :
            base(MidiMessageType.SystemExcusive)
        {
            if (midiSystemInfoMessageByteArray == null)
                throw new ArgumentNullException(nameof(midiSystemInfoMessageByteArray));
            if (midiSystemInfoMessageByteArray.Length == 0)
                throw new ArgumentException($"{nameof(midiSystemInfoMessageByteArray)} 长度不可为 0。");

            // A one-byte array cannot pass, since its single byte would have to be both markers,
            // so the minimum is two bytes with an empty body.
            if (midiSystemInfoMessageByteArray[0] != MidiSystemInfoBeginByte ||
                midiSystemInfoMessageByteArray[^1] != MidiSystemInfoEndByte)
                throw new ArgumentException($"{nameof(midiSystemInfoMessageByteArray)} 不符合" +
                                            $" {nameof(MidiSystemInfoMessage)} 的标准格式。");
            _systemInfoByteArray = midiSystemInfoMessageByteArray;
        }

        public override byte[] GetMessageByteArray()
        {
            // Returns the stored array itself, not a copy.
            return _systemInfoByteArray;
        }

        public override byte[] GetHeadByteArray()
        {
            return new[] { _systemInfoByteArray[0] };
        }

        public override byte[] GetBodyByteArray()
        {
            var array = new List<byte>();
            // Skips the first and last byte, so F0 01 02 F7 yields 01 02.
            for (int i = 1; i < _systemInfoByteArray.Length - 1; i++)
            {
                array.Add(_systemInfoByteArray[i]);
            }
            return array.ToArray();
        }

        public override bool Equals(object obj)
        {
            var message = obj as MidiSystemInfoMessage;
            if (message == null) return false;
            if (message.MessageLength != MessageLength) return false;
            for (int i = 0; i < MessageLength; i++)
            {
                if (_systemInfoByteArray[i] != message.GetMessageByteArray()[i])
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            foreach (var item in _systemInfoByteArray)
            {
                // Multiplies by 31 and adds each byte, wrapping on overflow; equal arrays give
                // equal hashes.
                hashCode = hashCode * 31 + item;
            }
            return hashCode;
        }
        
        public IEnumerator GetEnumerator()
        {
            // Yields every byte boxed, including both framing bytes.
            return _systemInfoByteArray.GetEnumerator();
        }
    }
}
