/*
 * Loads a MIDI file by reading all of its bytes with MidiFileRead and handing them to
 * MidiFileParse, which parses the header and every track at once. The header, track and note
 * properties simply forward to the current parser, so ParseFile or the path constructor must run
 * before they are read; until then they throw NullReferenceException, while MaxTrackLength reports
 * 0. MidiNoteList is rebuilt from the tracks on every access.
 */
using System.Collections.Generic;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi文件类。
    /// </summary>
    public class MidiFile
    {
        #region Constructor
        /// <summary>
        /// 创建Midi文件类实例。
        /// </summary>
        public MidiFile()
        {

        }

        /// <summary>
        /// 创建Midi文件类实例。
        /// </summary>
        /// <param name="fileName">Midi文件绝对路径。</param>
        public MidiFile(string fileName)
        {
            // The whole file is read and parsed inside the constructor, so any read or format
            // exception surfaces here.
            this.ParseFile(fileName);
        }
        #endregion

        #region Propertys And Fields

        /// <summary>
        /// Midi文件读取类。
        /// </summary>
        private MidiFileRead _iMidiFileReader = null;

        /// <summary>
        /// Midi文件解析类。
        /// </summary>
        private MidiFileParse _iMidiFileParser = null;

        /// <summary>
        /// Midi文件头块。
        /// </summary>
        public MidiFileHeaderChunk MidiHeaderChunkInfo => _iMidiFileParser.MidiFileHeaderChunk;

        /// <summary>
        /// Midi音轨块。
        /// </summary>
        public List<MidiTrackChunk> MidiTrackChunkList => _iMidiFileParser.MidiTrackChunkList;

        /// <summary>
        /// Midi音符列表。
        /// </summary>
        public List<List<MidiNote>> MidiNoteList => this._iMidiFileParser.GetMidiNoteList();

        /// <summary>
        /// Midi最大音轨长度。
        /// </summary>
        public int MaxTrackLength => this._iMidiFileParser?.MaxTrackLength ?? 0;
        #endregion

        #region Public Method
        /// <summary>
        /// 解析Midi文件。
        /// </summary>
        /// <param name="fileName">Midi文件绝对路径。</param>
        public void ParseFile(string fileName)
        {
            // Each call replaces both the reader and the parser, so the results of an earlier
            // parse are no longer reachable through this instance.
            _iMidiFileReader = new MidiFileRead(fileName);
            byte[] midiDataByteArray = _iMidiFileReader.ReadFromFile();

            _iMidiFileParser = new MidiFileParse(midiDataByteArray);
        }
        #endregion
    }
}
