/*
 * Encodes and decodes MIDI variable-length quantities, where each byte holds seven bits of the
 * value, most significant group first, and every byte but the last has its top bit set.
 */
namespace Sytazo.Windows.MidiCore
{
    using System.Collections.Generic;
    using System.Linq;

    internal class MidiVaribleLengthValue
    {
        /// <summary>
        /// 除最后一个字节外，每个字节都置位的高位标志
        /// </summary>
        public const byte BitFlagOfMultipleByte = 0x80;

        /// <summary>
        /// 将int类型数值转换为可变长度数值
        /// </summary>
        /// <param name="x">需要转换的int类型数值</param>
        /// <returns>可变长度数值</returns>
        /// <remarks>先得到可变长度的最右一个字节表示的数值，然后逐次向右移动7位计算，累计后得到结果</remarks>
        public static byte[] ConvertIntToMidiVaribleLengthValue(long x)
        {
            var tmp = new List<byte>();
            do
            {
                long tmp1 = x & 127;

                //最后新增的将不作128处理
                if (tmp.Count != 0)
                {
                    // Groups are collected low first, so every byte after the first one collected
                    // gets the continuation flag.
                    tmp1 = tmp1 | BitFlagOfMultipleByte;
                }

                tmp.Add((byte) tmp1);

                // 计算累加
                x = x >> 7;
            }
            while (x != 0);

            // Reversing puts the high group first, so 200 encodes as 0x81 0x48, and 0 as a single
            // 0x00.
            tmp.Reverse();
            return tmp.ToArray();
        }

        /// <summary>
        /// 从byte[]转换为一个5字节以下的可变长度数值
        /// </summary>
        /// <param name="byteArray">需要转换的byte[]类型数值</param>
        /// <param name="startOffset">起始偏移量</param>
        /// <returns>可变长度数值</returns>
        public static int ParseIntFromByteArray(byte[] byteArray, int startOffset)
        {
            var tmp = 0;
            byte byteTemp;
            do
            {
                byteTemp = byteArray[startOffset];
                startOffset++;
                // Shifts earlier groups up seven bits and adds the next: 0x81 gives 1, then 0x48
                // gives (1 << 7) | 72 = 200, and decoding stops there.
                tmp = (tmp << 7) | (byteTemp & 127);
            }
            while ((byteTemp & BitFlagOfMultipleByte) > 0);
            return tmp;
        }
    }
}
