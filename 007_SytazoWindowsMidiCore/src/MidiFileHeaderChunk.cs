using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 表示 MIDI 文件头
    /// </summary>
    public class MidiFileHeaderChunk : MidiChunkBase
    {
        /// <summary>
        /// 序列类型
        /// </summary>
        private SequenceType _midiSequenceType;
        private const string _midiFileHeaderChunkLabel = "MThd";
        private MidiFormatType _midiFormat;
        private int _midiTrackSum;
        private int _midiTick = 0x18;

        /// <summary>
        /// 初始化 MidiFileHeaderChunk 类型的新实例
        /// </summary>
        public MidiFileHeaderChunk() : base(_midiFileHeaderChunkLabel)
        {
            // 120 passes both checks: bit 0x8000 is clear and 120 is a multiple of 24. This replaces
            // the 0x18 field default.
            SetQuarterNoteDeltaTime(120);
        }

        public override int ChunkDataLength
        {
            // The header body is always three 2-byte fields: format, track count and MidiTick.
            get => 6;
            protected set => throw new InvalidOperationException("此字段在 MidiFileHeaderChunk 中为常量，不可赋值");
        }

        /// <summary>
        /// 获取或设置当前 MIDI 文件所使用的 MIDI 格式类型
        /// </summary>
        /// <remarks>
        /// 对单音轨 MIDI 文件设置除了 <see cref="MidiFormatType.SingleTrackChunk"/> 以外的值会导致出现意料以外的结果
        /// </remarks>
        public MidiFormatType MidiFomat
        {
            get => _midiFormat;
            set
            {
                // This check and the one in MidiTrackSum depend on each other. To go from many
                // tracks to single-track, lower MidiTrackSum to 1 first. To go the other way,
                // change the format first.
                if (value == MidiFormatType.SingleTrackChunk && _midiTrackSum > 1) throw new InvalidOperationException("不可对多音轨 MIDI 文件设置 "+Enum.GetName(typeof(MidiFormatType), MidiFormatType.SingleTrackChunk)+" 格式");
                _midiFormat = value;
            }
        }

        /// <summary>
        /// 获取或设置音轨总数
        /// </summary>
        /// <remarks>
        /// 单音轨 MIDI 文件必须为 1 否则会在获取字节数组的时候出现意料之外的结果
        /// </remarks>
        public int MidiTrackSum
        {
            get => _midiTrackSum;
            set
            {
                // Only 0 to 65535 tracks are accepted.
                if (value < 0 || value > 0xFFFF) throw new ArgumentOutOfRangeException("value 必须在 0x0000 ~ 0xFFFF 之间");
                if (_midiFormat == MidiFormatType.SingleTrackChunk && value > 1) throw new InvalidOperationException("单音轨 MIDI 文件只能设置 1 条音轨");
                _midiTrackSum = value;
            }
        }

        /// <summary>
        /// 获取当前 MIDI 文件所使用的序列类型
        /// </summary>
        public SequenceType MidiSequenceType { get => _midiSequenceType; private set => _midiSequenceType = value; }

        public int MidiTick { get => _midiTick;
            set
            {
                // The value is cut to 16 bits and put in big-endian order, so element 0 is the
                // high byte. Its sign chooses SMPTE or PPQN. For example, 120 gives 00 78, which
                // is PPQN.
                var tempList = BitConverter.GetBytes((Int16)value);
                if (BitConverter.IsLittleEndian) Array.Reverse(tempList);
                MidiSequenceType = GetMidiTickType(tempList);
                if (MidiSequenceType == SequenceType.Smpte)
                {
                    // In SMPTE mode the high byte, read as signed, must match a defined
                    // SmpteFrameRate value.
                    var signedByte = unchecked((sbyte)tempList[0]);
                    if (!Enum.IsDefined(typeof(SmpteFrameRate), signedByte)) throw new InvalidEnumArgumentException("midiTickByte 不是有效的 SmpteFrameRate 枚举值"); 
                }
                else
                {
                    // In PPQN mode the value must be a multiple of 24. For example, 96 is accepted
                    // and 100 is rejected.
                    if (value % 24 != 0) throw new ArgumentOutOfRangeException(nameof(value));
                }

                _midiTick = value;
            }
        }

        /// <summary>
        /// 设置当前 MIDI 文件所使用的显式时间偏移值（Delta Time）详细信息*
        /// <para><seealso cref="MidiTick"/></para>
        /// </summary>
        /// <param name="deltaTime">表示时间偏移值（Delta Time）的详细信息</param>
        public void SetSmpteDeltaTime(int deltaTime)
        {
            if ((deltaTime & 0x80) > 0) throw new ArgumentOutOfRangeException(nameof(deltaTime));
            // The value is negated into the high byte of the 16-bit value, whose sign bit selects
            // the SMPTE path. For example, 24 becomes -24 there, which is E8 00, as a file holds it.
            MidiTick = (-deltaTime << 8) & 0xFFFF;
        }

        /// <summary>
        /// 设置当前 MIDI 文件所使用的隐式时间偏移值（Delta Time）详细信息*
        /// <para><seealso cref="MidiTick"/></para>
        /// </summary>
        /// <param name="deltaTime">表示时间偏移值（Delta Time）的详细信息</param>
        public void SetQuarterNoteDeltaTime(int deltaTime)
        {
            // Values with bit 0x8000 set are rejected. For example, 960 is accepted and 40000 (0x9C40)
            // is not.
            if ((deltaTime & 0x8000) != 0) throw new ArgumentOutOfRangeException(nameof(deltaTime));
            MidiTick = deltaTime;
        }

        /// <summary>
        /// 获取 MidiFileHeaderChunk 的内容
        /// </summary>
        public override byte[] GetMidiChunkBodyByteArray()
        {
            var tempList = new List<byte>();
            // The body is the 4-byte length 6 and then the three 2-byte fields. With the 4-byte
            // label in front, the chunk is 14 bytes.
            tempList.AddRange(ConvertIntToByteArray(ChunkDataLength));
            tempList.AddRange(ConvertIntToByteArray((int)MidiFomat, 0x02));
            tempList.AddRange(ConvertIntToByteArray(MidiTrackSum, 2));
            tempList.AddRange(ConvertIntToByteArray(MidiTick, 2));

            return tempList.ToArray();
        }

        private static SequenceType GetMidiTickType(IReadOnlyList<byte> midiTickDataByteArray)
        {
            if (unchecked((sbyte)midiTickDataByteArray[0]) < 0) return SequenceType.Smpte;
            return SequenceType.Ppqn;
        }

    }
}
