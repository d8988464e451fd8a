/*
 * Parses a complete MIDI file from a byte array during construction: first the MThd header (label,
 * length, format, track count and tick division), then as many MTrk chunks as the header
 * announces. One offset field is the read cursor shared by the header readers and, through ref, by
 * the MidiTrackParse instance, so each track starts where the previous one ended. The same
 * MidiTrackParse is reused for every track, which lets it keep the longest track length.
 * GetMidiNoteList later walks each parsed track's event list to pair note starts with releases.
 */
using System.Collections.Generic;
using System.IO;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// Midi文件解析类。
    /// </summary>
    public class MidiFileParse : MidiParse
    {
        #region Constructor
        /// <summary>
        /// 创建Midi文件解析类实例。
        /// </summary>
        /// <param name="midiDataByteArray">Midi数据字节数组。</param>
        public MidiFileParse(byte[] midiDataByteArray)
        {
            // The array has to be stored before parsing, because every read helper below indexes
            // into it.
            this._midiDataByteArray = midiDataByteArray;

            this.ParseMidiDataByteArray();
        }
        #endregion

        #region Propertys And Fields

        /// <summary>
        /// Midi文件头块。
        /// </summary>
        public MidiFileHeaderChunk MidiFileHeaderChunk { get; } = new MidiFileHeaderChunk();

        /// <summary>
        /// Midi音轨块。
        /// </summary>
        public List<MidiTrackChunk> MidiTrackChunkList { get; } = new List<MidiTrackChunk>();

        /// <summary>
        /// Midi最大音轨长度。
        /// </summary>
        public int MaxTrackLength => _track.MaxTrackLength;

        /// <summary>
        /// 获取Midi音符列表。
        /// </summary>
        /// <returns>Midi音符列表。</returns>
        public List<List<MidiNote>> GetMidiNoteList()
        {
            // One inner list per track that has at least one note; tracks without notes are left
            // out, so positions in the result need not match positions in MidiTrackChunkList.
            List<List<MidiNote>> midiNotes = new List<List<MidiNote>>();

            foreach (var item in this.MidiTrackChunkList)
            {
                var tempMidiNotes = new List<MidiNote>();
                var openMidiNotes = new List<MidiNote>();
                // Cursor into the track's doubly linked event list; it starts at FirstMidiEvent,
                // follows NextMidiEvent and persists across iterations so each step moves exactly
                // one event.
                MidiEvent tempMidiEvent = null;
                for (int i = 0; i < item.MidiEventSum - 1; i++)
                {
                    var tempMidiNote = new MidiNote();
                    MidiEvent currentMidiEvent = 0 == i
                        ? (tempMidiEvent = item.FirstMidiEvent)
                        : (tempMidiEvent = tempMidiEvent.NextMidiEvent);

                    // Non-note events are skipped only after the cursor has moved, so the walk
                    // stays in step with i.
                    if (!(currentMidiEvent.MidiMessage is MidiNoteMessage iMidiMessage)) continue;
                    switch (iMidiMessage.MidiNoteCommandType)
                    {
                        // A NoteOn with non-zero velocity opens a note holding channel, start tick
                        // and pitch; it goes both into the result and into the open list that
                        // releases search.
                        case MidiNoteCommandType.NoteOn when iMidiMessage.Data2 > 0:
                            tempMidiNote.Channel = iMidiMessage.MidiChannel;
                            tempMidiNote.StartTicks = currentMidiEvent.AbsoluteStartTicks;
                            tempMidiNote.Note = iMidiMessage.Data1;
                            tempMidiNotes.Add(tempMidiNote);
                            openMidiNotes.Add(tempMidiNote);
                            break;

                        // A NoteOn with velocity 0 is a release, as in MidiChannelStopper.
                        case MidiNoteCommandType.NoteOn:
                        case MidiNoteCommandType.NoteOff:
                            // Each NoteOff closes the oldest still-open note with the same pitch and
                            // channel. A NoteOff with no matching open note is ignored.
                            var openMidiNote = openMidiNotes.Find(n =>
                                n.Note == iMidiMessage.Data1 && n.Channel == iMidiMessage.MidiChannel);
                            if (openMidiNote != null)
                            {
                                // Duration is release tick minus start tick: a note on pitch 60
                                // started at 480 and released at 960 gets 480. A note never
                                // released keeps the Duration of a new MidiNote.
                                openMidiNote.Duration =
                                    currentMidiEvent.AbsoluteStartTicks - openMidiNote.StartTicks;

                                openMidiNotes.Remove(openMidiNote);
                            }
                            break;
                    }
                }

                if (tempMidiNotes.Count == 0)
                {
                    continue;
                }

                midiNotes.Add(tempMidiNotes);
            }

            return midiNotes;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 解析Midi数据字节数组。
        /// </summary>
        private void ParseMidiDataByteArray()
        {
            this.ParseMidiFileHeaderChunk();
            this.ParseMidiTrackChunk();
        }

        /// <summary>
        /// 解析Midi文件头块。
        /// </summary>
        private void ParseMidiFileHeaderChunk()
        {
            // The first four bytes must equal the header chunk label, otherwise the data is
            // rejected as not a MIDI file.
            if (!(this.ReadAscii(4).Equals(this.MidiFileHeaderChunk.ChunkLabel)))
            {
                throw new FileFormatException("正在打开不是有效的 MIDI 文件。");
            }

            // The header length field is a big-endian 4-byte value and must equal the fixed header
            // data length.
            var midiFileHeaderChunkLength = this.Read4Bytes(); // Chunk Length
            if (midiFileHeaderChunkLength != this.MidiFileHeaderChunk.ChunkDataLength)
            {
                throw new FileFormatException("文件已损坏。");
            }

            // Format, track count and tick division follow as three big-endian 2-byte values, read
            // in this order.
            this.MidiFileHeaderChunk.MidiFomat = (MidiFormatType)this.Read2Bytes();
            this.MidiFileHeaderChunk.MidiTrackSum = this.Read2Bytes();
            this.MidiFileHeaderChunk.MidiTick = this.Read2Bytes();
        }

        /// <summary>
        /// 解析Midi音轨块。
        /// </summary>
        private void ParseMidiTrackChunk()
        {
            for (int i = 0; i < this.MidiFileHeaderChunk.MidiTrackSum; i++)
            {
                // The track parser reads and advances the same offset field through ref, so
                // afterwards it points just past this track's declared data; a track that fails to
                // parse throws out of the constructor.
                var iMidiTrackChunk = this._track.ParseTrack(this._midiDataByteArray, ref this._midiDataOffset);
                this.MidiTrackChunkList.Add(iMidiTrackChunk);
            }
        }

        /// <summary>
        /// These overloads bind the base readers to this file's array and offset, so callers pass
        /// only a length or nothing.
        /// </summary>
        protected string ReadAscii(int len) => base.ReadAscii(this._midiDataByteArray, ref this._midiDataOffset, len);

        protected ushort Read2Bytes() => base.Read2Bytes(this._midiDataByteArray, ref this._midiDataOffset);

        protected int Read4Bytes() => base.Read4Bytes(this._midiDataByteArray, ref this._midiDataOffset);
        #endregion

        #region Private Fileds

        // Midi数据字节数组
        private readonly byte[] _midiDataByteArray;

        // Midi数据偏移值
        private long _midiDataOffset;

        // Midi音轨解析
        private readonly MidiTrackParse _track = new MidiTrackParse();
        #endregion
    }

}
