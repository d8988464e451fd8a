/*
 * Reads an existing MIDI file into a byte array in one call, opening the stream only for that read
 * and closing it again afterwards.
 */
using System.IO;

namespace Sytazo.Windows.MidiCore
{
    public class MidiFileRead : MidiFileIOBase
    {
        public MidiFileRead(string filePath) : base(filePath)
        {
            // Existence is checked only at construction; a file removed later fails in File.Open
            // instead.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }
        }

        public byte[] ReadFromFile()
        {
            MidiDataBytes = new byte[0];

            // 创建文件流获取文件信息。
            MidiFileStream = File.Open(FilePath, FileMode.Open, FileAccess.Read);

            try
            {
                MidiDataBytes = new byte[MidiFileLength];
                MidiFileStream.Read(MidiDataBytes, 0, MidiDataBytes.Length);
            }
            finally
            {
                MidiFileStream.Close();
                MidiFileStream = null;
            }

            return MidiDataBytes;
        }
    }
}
