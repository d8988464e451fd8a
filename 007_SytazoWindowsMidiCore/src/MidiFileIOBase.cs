/*
 * Holds what the file reader and writer share: the target path, fixed at construction, and a
 * FileStream plus byte buffer that subclasses set while a read or write runs. MidiFileLength is
 * taken from the open stream and is 0 whenever no stream is held.
 */
using System;
using System.IO;
using Sytazo.Diagnostics.Annotations;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi文件信息操作基类。
    /// </summary>
    public abstract class MidiFileIOBase
    {
        /// <summary>
        /// 创建Midi文件信息操作实例。
        /// </summary>
        /// <param name="filePath">Midi文件绝对路径。</param>
        protected MidiFileIOBase([NotNull] string filePath)
        {
            // A null path is rejected at once, and the buffer starts empty so it is not null
            // before the first read.
            this.FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
            this.MidiDataBytes = new byte[0];
        }

        /// <summary>
        /// Midi文件绝对路径。
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// Midi文件长度。
        /// </summary>
        public long MidiFileLength => MidiFileStream?.Length ?? 0;

        private FileStream _midiFileStream;
        /// <summary>
        /// Midi文件流对象。
        /// </summary>
        protected FileStream MidiFileStream
        {
            get { return _midiFileStream; }
            set { _midiFileStream = value; }
        }

        private byte[] _midiDataBytes;
        /// <summary>
        /// Midi数据字节数组。
        /// </summary>
        protected byte[] MidiDataBytes
        {
            get { return _midiDataBytes; }
            set { _midiDataBytes = value; }
        }
    }
}
