/*
 * Serializes a header chunk and a sequence of track chunks into one byte buffer when constructed,
 * then writes that buffer to the path on request. The bytes are fixed at construction, so later
 * edits to the chunks are not written. WriteToFile creates a missing parent directory, replaces
 * any existing file and reports failure as false rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sytazo.Diagnostics.Annotations;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 文件写入
    /// </summary>
    public class MidiFileWrite :MidiFileIOBase
    {
        private readonly List<byte> _midiDataBytes = new List<byte>();
        private readonly object _locker = new object();

        public MidiFileWrite([NotNull]string filePath, MidiFileHeaderChunk midiFileHeaderChunk, IEnumerable<MidiTrackChunk> midiTrackChunks) : base(filePath)
        {
            if(midiFileHeaderChunk == null)
                throw new ArgumentNullException(nameof(midiFileHeaderChunk));
            if(midiTrackChunks == null)
                throw new ArgumentNullException(nameof(midiTrackChunks));

            // 转换为 MIDI 文件头块字节数组。
            this._midiDataBytes.AddRange(midiFileHeaderChunk.GetMidiChunkByteArray());

            // 转换为 MIDI 音轨块字节数组。
            foreach (var item in midiTrackChunks)
            {
                this._midiDataBytes.AddRange(item.GetMidiChunkByteArray());
            }
        }

        /// <summary>
        /// 写入MIDI文件。
        /// </summary>
        /// <returns>成功返回 true，否则返回 false。</returns>
        public bool WriteToFile()
        {
            // 防止多个线程操作。
            lock (this._locker)
            {
                // GetDirectoryName gives null for a root path, which ends with false, and an empty
                // string for a bare file name, which writes relative to the current directory.
                var directory = Path.GetDirectoryName(this.FilePath);
                if (directory == null) return false;
                if (directory.Length > 0 && !Directory.Exists(directory))
                {
                    try
                    {
                        Directory.CreateDirectory(directory);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                // FileMode.Create replaces the contents of an existing file or creates a new one.
                this.MidiFileStream = new FileStream(this.FilePath, FileMode.Create);

                try
                {
                    this.MidiFileStream.Write(this._midiDataBytes.ToArray(), 0, this._midiDataBytes.Count);

                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // The stream is closed in finally, so the value already returned from try or
                    // catch is kept and MidiFileLength drops back to 0.
                    this.MidiFileStream.Close();
                    this.MidiFileStream = null;
                }
            }
        }
    }
} 
