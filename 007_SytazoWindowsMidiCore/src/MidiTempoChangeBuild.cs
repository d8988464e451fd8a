/*
 * Builds tempo meta messages from an integer tempo, which defaults to 500000, and can also read
 * the tempo out of an existing meta message. A dirty flag is set on every tempo assignment. Build
 * creates a new message with a three-byte body only when that flag is set; otherwise it keeps the
 * previous message.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;

    public class MidiTempoChangeBuild : IMidiMessageBuild
    {
        private const int BitsOfByte = 8;

        private int _midiTempo = 500000;
        private MidiMetaMessage _midiMetaMessage;

        /// <summary>
        /// Starts true, so the first Build always creates a message, including right after the
        /// message-reading constructor.
        /// </summary>
        private bool _changeOccur = true;

        public int MidiTempo
        {
            get => _midiTempo;
            set
            {
                _midiTempo = value;
                // Marks the builder dirty even when the new value equals the old one.
                _changeOccur = true;
            }
        }

        /// <summary>
        /// Null until the first Build.
        /// </summary>
        public MidiMetaMessage MidiMetaMessage => _midiMetaMessage;

        public MidiTempoChangeBuild()
        {
            
        }
        
        public MidiTempoChangeBuild(MidiMetaMessage midiMetaMessage)
        {
            if(midiMetaMessage == null)
                throw new ArgumentNullException(nameof(midiMetaMessage));

            var unused = midiMetaMessage.MidiMetaMessageType;

            // 拿到字节数据
            byte[] byteArray = midiMetaMessage.GetBodyByteArray();
            // 读取字节数据
            int midiTempo = 0;
            // The message type is not checked, so any meta body is read this way; on little-endian
            // hosts the first body byte becomes the most significant, so 07 A1 20 gives 0x07A120,
            // which is 500000.
            if (BitConverter.IsLittleEndian)
            {
                var index = midiMetaMessage.MessageBodyLength - 1;
                for (int i = 0; i < midiMetaMessage.MessageBodyLength; i++)
                {
                    midiTempo |= byteArray[index] << (BitsOfByte * i);
                    index--;
                }
            }
            else
            {
                // On this path the first body byte becomes the least significant.
                for (int i = 0; i < midiMetaMessage.MessageBodyLength; i++)
                {
                    midiTempo |= byteArray[i] << (BitsOfByte * i);
                }
            }
            _midiTempo = midiTempo;
        }

        public void Build()
        {
            // 不需要构建
            // 或者和上一次数据没发生变化，不需要重复构造
            if (!_changeOccur) 
                return;

            // Only the low 24 bits of the tempo fit into the three bytes; the byte casts drop any
            // higher bits.
            byte[] bodyByteArray = new byte[MidiMetaMessage.TempoMessageBodyLength];
            // 低字节在前
            if (BitConverter.IsLittleEndian)
            {
                // On little-endian hosts the lowest byte goes last, so 500000 (0x07A120) becomes
                // 07 A1 20, which the reading constructor decodes back to the same value.
                var index = bodyByteArray.Length - 1;
                for (int i = 0; i < bodyByteArray.Length; i++)
                {
                    bodyByteArray[index] = (byte) (_midiTempo >> BitsOfByte * i);
                    index--;
                }
            }
            // 低字节在后
            else
            {
                for (int i = 0; i < bodyByteArray.Length; i++)
                {
                    bodyByteArray[i] = (byte) (_midiTempo >> BitsOfByte * i);
                }
            }
            // Cleared before the new message replaces the previous one, so the next Build returns
            // early unless the tempo is set again.
            _changeOccur = false;
            _midiMetaMessage = new MidiMetaMessage(MidiMetaMessageType.Tempo, bodyByteArray);
        }
    }
}
