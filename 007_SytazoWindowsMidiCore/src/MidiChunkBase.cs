using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 数据块基类
    /// </summary>
    public abstract class MidiChunkBase
    {
        private readonly string _chunkLabel;
        private int _chunkDataLength;

        /// <summary>
        /// 获取当前 MIDI 数据块的内容的字节数组（不包含 MIDI 数据块头）
        /// </summary>
        /// <returns></returns>
        public abstract byte[] GetMidiChunkBodyByteArray();

        /// <summary>
        /// 使用指定的数据块名称来初始化对 MidiChunk 类的新实例
        /// </summary>
        /// <param name="chunkLabel">数据块名称</param>
        protected MidiChunkBase(string chunkLabel)
        {
            _chunkLabel = chunkLabel;
        }

        /// <summary>
        /// 数据块名称
        /// </summary>
        public string ChunkLabel => _chunkLabel;

        /// <summary>
        /// 表示当前 MIDI 数据块的数据内容的字节数长度
        /// </summary>
        public virtual int ChunkDataLength
        {
            get => _chunkDataLength;
            [SuppressMessage("ReSharper", "ValueParameterNotUsed")]
            protected set => _chunkDataLength = value;
        }

        /// <summary>
        /// 获取表示当前 MIDI 数据块的字节数组
        /// </summary>
        /// <returns>表示当前 MIDI 数据块的字节数组</returns>
        public virtual byte[] GetMidiChunkByteArray()
        {
            var tempList = new List<byte>();
            tempList.AddRange(GetMidiChunkHeadByteArray());
            tempList.AddRange(GetMidiChunkBodyByteArray());
            return tempList.ToArray();
        }

        /// <summary>
        /// 获取表示当前 MIDI 数据块的头的字节数组
        /// </summary>
        /// <returns>表示当前 MIDI 数据块的头的字节数组</returns>
        public byte[] GetMidiChunkHeadByteArray()
        {
            // The head is only the ASCII label. The 4-byte length that follows it in the chunk is
            // written by each subclass at the start of its body.
            return Encoding.ASCII.GetBytes(ChunkLabel);
        }

        /// <summary>
        /// 把整型数据转换为指定长度的字节数组
        /// </summary>
        /// <param name="x">要转换的整数</param>
        /// <param name="targetByteArrayLength">要生成的字节数组的长度</param>
        /// <returns>要生成的字节数组</returns>
        protected static byte[] ConvertIntToByteArray(int x, int targetByteArrayLength = 0x04)
        {
            var resultByteArray = new List<byte>();

            // Bytes are collected low byte first and then reversed, so the result is big-endian.
            // The loop runs until the requested length is filled, padding with zero bytes. For
            // example, 0x01E0 with length 2 gives E0,01 and then 01,E0.
            do
            {
                var currentByte = (byte)(x & 0xFF);
                resultByteArray.Add(currentByte);
                x >>= 0x08;
            } while (resultByteArray.Count != targetByteArrayLength && (x != 0 || resultByteArray.Count < targetByteArrayLength));

            // Bits still left after the requested length is filled would be lost, so the value
            // does not fit in that many bytes.
            if (x != 0) throw new ArgumentOutOfRangeException("x 无法在不损失数据的情况下转换为长度为 targetByteArrayLength 的字节数组。");

            resultByteArray.Reverse();

            return resultByteArray.ToArray();
        }
    }
}
