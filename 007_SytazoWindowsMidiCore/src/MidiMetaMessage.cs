/*
 * Represents a meta message as one byte array laid out as a status byte, a meta type byte, a
 * variable-length body length and then the body. It can be built from an existing array, which is
 * kept as given, or from a type and a body, which are assembled into a new array. Both
 * constructors finish with CheckMetaMessageFormat, which throws ArgumentException on a malformed
 * layout. The head and body accessors split the array at its length minus the body length, and
 * equality and hashing cover the whole array.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MidiMetaMessage : MidiMessageBase, IMidiMessage
    {
        // 由于标准相关资料缺失，因此对于此类消息，内部不做强制类型限制
        // 需外部对这些元数据进行处理
        private readonly int _messageBodyLength;
        // 暂时采用的存储方式
        // 为了转发方便，直接将其存在其中
        private readonly byte[] _metaMessageByteArray;

        /// <summary>
        /// Byte positions in the stored array; the length field begins right after the type byte,
        /// at index 2.
        /// </summary>
        private const int IndexOfStatusCode = 0;
        private const int IndexOfMetaMessageType = 1;
        /// <summary>
        /// Tempo bodies must be exactly three bytes; MidiTempoChangeBuild sizes its bodies with
        /// this constant.
        /// </summary>
        public const int TempoMessageBodyLength = 3;
        /// <summary>
        /// Shared end-of-track instance with an empty body: the status and type bytes followed by
        /// the encoded length 0.
        /// </summary>
        public static readonly MidiMetaMessage MidiMetaEndTrackMessage = 
            new MidiMetaMessage(MidiMetaMessageType.EndOfTrack, new byte[0]);

        public MidiMetaMessage(byte[] midiMetaMessageByteArray) : base(MidiMessageType.Meta)
        {
            _metaMessageByteArray = midiMetaMessageByteArray ??
                                    throw new ArgumentNullException(nameof(midiMetaMessageByteArray));
            // The body length is decoded from the variable-length field at index 2 before the
            // format check, because that check relies on it.
            _messageBodyLength = MidiVaribleLengthValue.ParseIntFromByteArray(_metaMessageByteArray, IndexOfMetaMessageType + 1);
            CheckMetaMessageFormat();
        }

        public MidiMetaMessage(MidiMetaMessageType midiMetaMessageType, byte[] bodyByteArray) : base(MidiMessageType.Meta)
        {
            if(bodyByteArray == null)
                throw new ArgumentNullException(nameof(bodyByteArray));

            // Assembles status byte, type byte, encoded body length and body in that order, the
            // same layout the array constructor expects.
            var byteArray = new List<byte>
            {
                MidiMessageStatusCode.Meta, 
                (byte)midiMetaMessageType,
            };
            byteArray.AddRange(MidiVaribleLengthValue.ConvertIntToMidiVaribleLengthValue(bodyByteArray.Length));
            byteArray.AddRange(bodyByteArray);
            _metaMessageByteArray = byteArray.ToArray();
            // Set before the check, which compares the array's total length against it.
            _messageBodyLength = bodyByteArray.Length;
            CheckMetaMessageFormat();
        }

        public int MessageBodyLength => _messageBodyLength;

        public MidiMetaMessageType MidiMetaMessageType => (MidiMetaMessageType) _metaMessageByteArray[IndexOfMetaMessageType];

        /// <summary>
        /// Returns the stored array itself, so any change a caller makes to it shows up in this
        /// message.
        /// </summary>
        public override byte[] GetMessageByteArray()
        {
            return _metaMessageByteArray;
        }

        /// <summary>
        /// Everything before the body, meaning status, type and length bytes; a 6-byte tempo
        /// message with a 1-byte length field yields its first 3 bytes.
        /// </summary>
        public override byte[] GetHeadByteArray()
        {
            var array = new List<byte>();
            for (int i = 0; i < _metaMessageByteArray.Length - MessageBodyLength; i++)
            {
                array.Add(_metaMessageByteArray[i]);
            }
            return array.ToArray();
        }

        /// <summary>
        /// The last MessageBodyLength bytes; for an end-of-track message this is empty.
        /// </summary>
        public override byte[] GetBodyByteArray()
        {
            var array = new List<byte>();
            for (int i = _metaMessageByteArray.Length - MessageBodyLength; i < _metaMessageByteArray.Length; i++)
            {
                array.Add(_metaMessageByteArray[i]);
            }
            return array.ToArray();
        }

        public override bool Equals(object obj)
        {
            var message = obj as MidiMetaMessage;

            // Type and body length are compared first to reject mismatches before the byte-by-byte
            // comparison.
            if (message == null ||
                message.MidiMetaMessageType != MidiMetaMessageType ||
                MessageBodyLength != message.MessageBodyLength)
            {
                return false;
            }

            var otherByteArray = message.GetMessageByteArray();
            if (otherByteArray.Length != _metaMessageByteArray.Length)
                return false;

            for (int i = 0; i < _metaMessageByteArray.Length; i++)
            {
                if (_metaMessageByteArray[i] != otherByteArray[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Folds every byte in three times, at shifts 0, 7 and 14, on top of the type value; equal
        /// arrays always give equal hashes, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = (int) MidiMetaMessageType;
            foreach (var item in _metaMessageByteArray)
            {
                hashCode ^= item;
            }
            foreach (var item in _metaMessageByteArray)
            {
                hashCode ^= item << 7;
            }
            foreach (var item in _metaMessageByteArray)
            {
                hashCode ^= item << 14;
            }
            return hashCode;
        }

        private void CheckMetaMessageFormat()
        {
            // 内部方法只做简单格式检查
            bool IsValidMetaMessageFormat()
            {
                if (_metaMessageByteArray[IndexOfStatusCode] != MidiMessageStatusCode.Meta)
                    return false;

                // The type byte must be a value defined in MidiMetaMessageType; any other value is
                // rejected.
                if (!Enum.IsDefined(typeof(MidiMetaMessageType), (int) _metaMessageByteArray[IndexOfMetaMessageType]))
                    return false;
                
                // 越过 MetaMessage BodyLength 字节数据
                int lengthByteCount = 1;
                // Counts the length bytes, starting at index 2 and continuing while a byte inside
                // the array has the continuation flag, so the count ends as the size of the length
                // field; with one length byte and a 3-byte body the array must then be 1 + 1 + 1 +
                // 3 = 6 bytes long.
                for (;
                     lengthByteCount + IndexOfMetaMessageType < _metaMessageByteArray.Length && (_metaMessageByteArray[lengthByteCount + IndexOfMetaMessageType] &
                       MidiVaribleLengthValue.BitFlagOfMultipleByte) > 0; lengthByteCount++)
                {
                }

                // 总长度不符合规范
                if (IndexOfMetaMessageType + 1 + lengthByteCount + MessageBodyLength != _metaMessageByteArray.Length)
                    return false;
                
                // 判断数据格式是否正常
                switch (MidiMetaMessageType)
                {
                    // Only these six types have their body length checked, and sequence number
                    // accepts either an empty or a 2-byte body; any other defined type passes with
                    // any length.
                    case MidiMetaMessageType.SequenceNumber:
                        if (MessageBodyLength != 0 && MessageBodyLength != 2)
                            return false;
                        break;
                    case MidiMetaMessageType.EndOfTrack :
                        if (MessageBodyLength != 0)
                            return false;
                        break;
                    case MidiMetaMessageType.Tempo:
                        if (MessageBodyLength != TempoMessageBodyLength)
                            return false;
                        break;
                    case MidiMetaMessageType.SmpteOffset :
                        if(MessageBodyLength != 5)
                            return false;
                        break;
                    case MidiMetaMessageType.TimeSignature :
                        if (MessageBodyLength != 4)
                            return false;
                        break;
                    case MidiMetaMessageType.KeySignature :
                        if(MessageBodyLength != 2)
                            return false;
                        break;
                }

                return true;
            }

            // Runs at the end of both constructors, so an invalid layout never yields an instance.
            if (!IsValidMetaMessageFormat())
            {
                throw new ArgumentException("消息格式不符合 MidiMetaMessage 消息规范。");
            }
        }
    }
}
