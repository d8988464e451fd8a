/*
 * Supplies bounds-checked readers over a byte array with a caller-held offset passed by ref. Each
 * reader validates the range first, so on failure it throws before reading and leaves the offset
 * unchanged; on success it moves the offset past the bytes read. Multi-byte values are big-endian,
 * as MIDI chunk headers store them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi解析基类
    /// </summary>
    public abstract class MidiParse
    {
        /// <summary>
        /// 从数据流中读取ASCII码。
        /// </summary>
        /// <param name="dataByteArray">数据字节数组。</param>
        /// <param name="offset">偏移。</param>
        /// <param name="len">长度。</param>
        /// <returns>从数据流中读取的ASCII码字符串。</returns>
        protected virtual string ReadAscii(byte[] dataByteArray, ref long offset, int len)
        {
            this.ValidDataOffset(dataByteArray, offset, len);
             
            string ascii = Encoding.ASCII.GetString(dataByteArray, (int)offset, len);

            offset += len;

            return ascii;
        }

        /// <summary>
        /// 从数据流中读取1个字节。
        /// </summary>
        /// <param name="dataByteArray">数据字节数组。</param>
        /// <param name="offset">偏移。</param>
        /// <returns>从数据流中读取的1字节。</returns>
        // ReSharper disable once UnusedMember.Global
        protected virtual int ReadByte(byte[] dataByteArray, ref long offset)
        {
            this.ValidDataOffset(dataByteArray, offset, 1);

            // The byte is returned as an int in the range 0 to 255.
            int value = dataByteArray[offset];

            offset++;

            return value;
        }

        /// <summary>
        /// 从数据流中读取2个字节。
        /// </summary>
        /// <param name="dataByteArray">数据字节数组。</param>
        /// <param name="offset">偏移。</param>
        /// <returns>从数据流中读取的2字节。</returns>
        protected virtual ushort Read2Bytes(byte[] dataByteArray, ref long offset)
        {
            this.ValidDataOffset(dataByteArray, offset, 2);

            // High byte first: the bytes 0x01 0xE0 give 0x01E0, which is 480.
            ushort value = (ushort)((dataByteArray[offset] << 8) | dataByteArray[offset + 1]);

            offset += 2;

            return value;
        }

        /// <summary>
        /// 从数据流中读取4个字节。
        /// </summary>
        /// <param name="dataByteArray">数据字节数组。</param>
        /// <param name="offset">偏移。</param>
        /// <returns>从数据流中读取的4字节。</returns>
        protected virtual int Read4Bytes(byte[] dataByteArray, ref long offset)
        {
            this.ValidDataOffset(dataByteArray, offset, 4);

            // Big-endian into a signed int: 00 00 00 06 gives 6, and a first byte of 0x80 or more
            // gives a negative result.
            var value = (dataByteArray[offset] << 24) | (dataByteArray[offset + 1] << 16) | (dataByteArray[offset + 2] << 8) | dataByteArray[offset + 3];

            offset += 4;

            return value;
        }

        private void ValidDataOffset(IReadOnlyCollection<byte> dataByteArray, long offset, int amount)
        {
            if (dataByteArray == null)
            {
                throw new ArgumentNullException(nameof(dataByteArray));
            }

            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(offset));
            }

            // A read that ends exactly at the last byte passes: a 4-byte read at offset 10 of a
            // 14-byte array is allowed, one at offset 11 throws.
            if (offset + amount > dataByteArray.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(amount));
            }
        }
    }
}
