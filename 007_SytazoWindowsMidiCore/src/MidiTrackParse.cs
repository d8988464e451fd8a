/*
 * Parses one MTrk chunk per ParseTrack call into a new MidiTrackChunk. It checks the label, reads
 * the declared length, copies exactly that many bytes into a private slice, then loops over the
 * slice: read a variable-length delta, add it to a running absolute tick count, take the status
 * byte or reuse the running status, and dispatch to a parser for channel, meta, system exclusive,
 * system common or real-time messages. Each parser reads from the slice field, inserts its message
 * into the chunk field at the current tick and advances a slice-relative offset. These fields are
 * reset per track; MaxTrackLength is the only state kept across calls.
 */
using System;
using System.IO;

namespace Sytazo.Windows.MidiCore
{
    internal class MidiTrackParse : MidiParse
    {
        /// <summary>
        /// 获取最大轨道长度。
        /// </summary>
        public int MaxTrackLength { get; private set; }

        /// <summary>
        /// 解析Midi音轨。
        /// </summary>
        /// <param name="midiDataByteArray">Midi音轨数据字节数组。</param>
        /// <param name="midiDataOffset">Midi音轨数据偏移。</param>
        /// <returns>返回Midi音轨块实例。</returns>
        public MidiTrackChunk ParseTrack(byte[] midiDataByteArray, ref long midiDataOffset)
        {
            // 获取 Midi 音轨长度
            var trackDataLength = this.ParseTrackHeader(midiDataByteArray, ref midiDataOffset);

            // 解析音轨数据
            return this.ParseTrackData(midiDataByteArray, ref midiDataOffset, trackDataLength);
        }

        #region Midi 音轨头信息
        /// <summary>
        /// 解析 Midi 音轨头信息。
        /// </summary>
        /// <param name="midiDataBytes">Midi 音轨数据。</param>
        /// <param name="midiDataOffset">偏移。</param>
        /// <returns>返回 Midi 音轨数据长度。</returns>
        private int ParseTrackHeader(byte[] midiDataBytes, ref long midiDataOffset)
        {
            // The chunk must start with the four ASCII bytes MTrk; label and length are read from
            // the whole file, moving the caller's offset on by 8 bytes.
            if (!(this.ReadAscii(midiDataBytes, ref midiDataOffset, 4).Equals("MTrk")))
            {
                throw new FileFormatException("解析 MIDI 音轨数据块时，发现数据块标签损坏。");
            }

            // The length is a big-endian 4-byte value counting only the bytes after this 8-byte
            // header.
            return this.Read4Bytes(midiDataBytes, ref midiDataOffset);
        }
        #endregion

        #region Midi 音轨数据信息
        /// <summary>
        /// 解析Midi音轨数据信息。
        /// </summary>
        /// <param name="midiDataByteArray">Midi音轨数据。</param>
        /// <param name="midiDataOffset">偏移。</param>
        /// <param name="trackDataLength">Midi音轨长度。</param>
        /// <returns>音轨块信息。</returns>
        private MidiTrackChunk ParseTrackData(byte[] midiDataByteArray, ref long midiDataOffset, long trackDataLength)
        {
            // The slice is bounds-checked against the whole file before copying; from here on
            // offsets are relative to the slice, so an event cannot read into the next chunk.
            _trackDataByteArray = GetTrackDataByteArray(midiDataByteArray, midiDataOffset, trackDataLength);

            return this.ParseTrackDataByteArray(ref midiDataOffset, trackDataLength);
        }

        /// <summary>
        /// 解析音轨数据字节数组。
        /// </summary>
        /// <param name="midiDataOffset">偏移。</param>
        /// <param name="trackDataLength">长度。</param>
        /// <returns>音轨块信息。</returns>
        private MidiTrackChunk ParseTrackDataByteArray(ref long midiDataOffset, long trackDataLength)
        {
            // 创建一个新的 MIDI 音轨块。 
            _midiTrackChunk = new MidiTrackChunk();

            // Tick sums and running status are reset so nothing carries over from the previous
            // track, and the chunk field receives every insert below.
            _prevTicksSum = _currentTicksSum = 0;
            // 用于临时存储事件头。
            _eventHeadCode = 0;
            long trackDataOffset = 0;

            for (; trackDataOffset < trackDataLength;)
            {
                // Deltas accumulate into absolute ticks: deltas 0, 96 and 96 place events at 0, 96
                // and 192.
                _prevTicksSum = _currentTicksSum;

                // Delta Time
                _currentTicksSum += this.ReadMidiVariableLengthValue(ref trackDataOffset);

                // A delta must be followed by at least one more byte, or the track is rejected.
                this.ValidDataOffset(trackDataOffset);

                // A byte with the top bit set is a status byte and is consumed. Otherwise it is
                // already the first data byte, so it stays in place and the stored running status
                // is used: after 90 3C 40, the bytes 3C 00 are parsed as status 0x90 with data 3C
                // 00.
                var eventHearCode = (_trackDataByteArray[trackDataOffset] & 0x80) == 0x80
                    ? _trackDataByteArray[trackDataOffset++]
                    : _eventHeadCode;

                this.ParseMidiEvent(eventHearCode, ref trackDataOffset);
            }

            // 获取最大轨道长度
            if (this.MaxTrackLength < _midiTrackChunk.MidiTrackTicksSum)
            {
                // The same instance parses every track of a file, so this ends as the largest
                // track tick total seen so far.
                this.MaxTrackLength = _midiTrackChunk.MidiTrackTicksSum;
            }
            // The caller's file offset moves by the declared length, so the next track starts
            // right after this one's declared data.
            midiDataOffset += trackDataLength;

            return _midiTrackChunk;
        }
        #endregion

        #region Private Fields

        // Midi 音轨数据字节数组。
        private byte[] _trackDataByteArray;

        // Midi 音轨当前绝对时间点（ticks 单位）。
        private int _currentTicksSum;

        // Midi 音轨之前绝对时间点（ticks 单位）。
        private int _prevTicksSum;

        // Midi 音轨块数据。
        private MidiTrackChunk _midiTrackChunk;

        // 事件头代码，解析 running status 事件时更新。
        private byte _eventHeadCode;
        #endregion

        #region Midi 事件解析
        /// <summary>
        /// 解析Midi事件。
        /// </summary>
        /// <param name="eventHeadCode">事件头编码。</param>
        /// <param name="trackDataOffset">Midi音轨数据偏移。</param>
        private void ParseMidiEvent(byte eventHeadCode, ref long trackDataOffset)
        {
            // Checks run in this order: channel messages 0x80 to 0xEF, meta 0xFF, system exclusive
            // 0xF0 and 0xF7, then codes defined in the system common and real-time enums. A code
            // matching none of them adds no event and consumes nothing further.
            if (eventHeadCode >= 0x80 && eventHeadCode <= 0xEF)
            {
                this.ParseMidiNoteMessage(eventHeadCode, ref trackDataOffset);

                Console.WriteLine(@"MIDI 按键信息");

                return;
            }

            if (eventHeadCode == 0xFF)
            {
                this.ParseMidiMetaMessage(ref trackDataOffset);

                Console.WriteLine(@"MIDI 元事件信息");

                return;
            }
            if (eventHeadCode == 0xF0)
            {
                this.ParseMidiSysStartMessage(ref trackDataOffset);

                Console.WriteLine(@"MIDI 系统信息 - Start");

                return;
            }
            if (eventHeadCode == 0xF7)
            {
                this.ParseMidiSysEndMessage(ref trackDataOffset);

                Console.WriteLine(@"MIDI 系统信息 - End");

                return;
            }
            if (Enum.IsDefined(typeof(MidiSystemCommonType), eventHeadCode))
            {
                this.ParseMidiSysCommonMessage(eventHeadCode, ref trackDataOffset);

                Console.WriteLine(@"MIDI 系统信息 - 公共信息");

                return;
            }
            if (Enum.IsDefined(typeof(MidiSystemRealTimeType), eventHeadCode))
            {
                this.ParseMidiSysRealTimeMessage(eventHeadCode);

                Console.WriteLine(@"MIDI 系统信息 - 时钟");
            }
        }

        /// <summary>
        /// 解析 MIDI 音符事件。
        /// </summary>
        /// <param name="eventHeadCode">事件头编码。</param>
        /// <param name="trackDataOffset">偏移。</param>
        private void ParseMidiNoteMessage(byte eventHeadCode, ref long trackDataOffset)
        {
            // The status code supplies command type and channel; Data1 is the next byte, or the
            // byte left in place under running status.
            this.ValidDataOffset(trackDataOffset);

            var messageBuild = new MidiNoteMessageBuild
            {
                MidiNoteCommandType = MidiNoteMessage.GetMidiNoteCommandType(eventHeadCode),

                MidiChannel = MidiNoteMessage.GetMidiChannel(eventHeadCode),

                Data1 = _trackDataByteArray[trackDataOffset]
            };

            trackDataOffset++;

            // Program change and channel aftertouch carry one data byte and every other channel
            // message a second one; for C0 05, Data1 is 5 and no Data2 is read.
            if (!MidiNoteMessage.IsChannelAfterTouchOrProgramChange(messageBuild.MidiNoteCommandType))
            {
                this.ValidDataOffset(trackDataOffset);

                messageBuild.Data2 = _trackDataByteArray[trackDataOffset];

                trackDataOffset++;
            }

            // After building, the message is inserted at the current absolute tick and its status
            // is kept as running status; only channel messages set it, while system exclusive and
            // system common parsers clear it.
            messageBuild.Build();

            // 插入到音轨。
            _midiTrackChunk.Insert(messageBuild.MidiNoteMessage, _currentTicksSum);

            // 保留 running status 事件头。
            _eventHeadCode = eventHeadCode;
        }

        /// <summary>
        /// 解析 MIDI 元事件。
        /// </summary>
        /// <param name="trackDataOffset">音轨数据偏移。</param>
        private void ParseMidiMetaMessage(ref long trackDataOffset)
        {
            // The layout is FF, type byte, variable-length length, then data; the FF itself was
            // already consumed by the caller.
            this.ValidDataOffset(trackDataOffset);

            var metaEventType = (MidiMetaMessageType)_trackDataByteArray[trackDataOffset];

            trackDataOffset++;

            this.ValidDataOffset(trackDataOffset);

            Console.WriteLine($@"MetaType = {Enum.GetName(typeof (MidiMetaMessageType), metaEventType)}");

            // End of track is not inserted into the chunk; only its single length byte is skipped.
            if (metaEventType == MidiMetaMessageType.EndOfTrack)
            {
                trackDataOffset++; // Skip 0x00
                return;
            }

            // The length is checked against the slice before copying, so FF 01 03 followed by
            // three bytes copies exactly those three.
            var midiDataLength = this.ReadMidiVariableLengthValue(ref trackDataOffset);

            this.ValidDataOffset(trackDataOffset, midiDataLength);

            // Copy data bytes.
            byte[] midiData = new byte[midiDataLength];

            Array.Copy(_trackDataByteArray, trackDataOffset, midiData, 0, midiData.Length);

            // 插入到音轨。
            _midiTrackChunk.Insert(new MidiMetaMessage(metaEventType, midiData), _currentTicksSum);

            trackDataOffset += midiData.Length;
        }

        /// <summary>
        /// 解析 MIDI 系统起始事件。
        /// </summary>
        /// <param name="trackDataOffset">偏移。</param>
        private void ParseMidiSysStartMessage(ref long trackDataOffset)
        {
            // Running status is cleared, so a following data byte without status cannot reuse an
            // earlier channel status.
            _eventHeadCode = 0;// Clear running status.

            // Var-Len length
            var midiDataLength = this.ReadMidiVariableLengthValue(ref trackDataOffset) + 1;

            // The array is one byte longer than the stored length so the 0xF0 status sits at index
            // 0: a stored length of 5 gives a 6-byte message and moves the offset by 5.
            this.ValidDataOffset(trackDataOffset, midiDataLength - 1);

            // Copy data bytes.
            byte[] midiData = new byte[midiDataLength];

            midiData[0] = 0xF0;

            Array.Copy(_trackDataByteArray, trackDataOffset, midiData, 1, midiData.Length - 1);

            // Insert to track.
            _midiTrackChunk.Insert(new MidiSystemInfoMessage(midiData), _currentTicksSum);

            // Skip this event.
            trackDataOffset += midiData.Length - 1;
        }

        /// <summary>
        /// 解析 MIDI 结束起始事件。
        /// </summary>
        /// <param name="trackDataOffset">偏移。</param>
        private void ParseMidiSysEndMessage(ref long trackDataOffset)
        {
            trackDataOffset++; // Skip 'System Start' header code.

            this.ValidDataOffset(trackDataOffset);

            _eventHeadCode = 0; // Clear running status.

            // If this byte has its top bit set it is taken as another status byte and parsed as a
            // new event at the same tick; otherwise it begins a variable-length length.
            if ((_trackDataByteArray[trackDataOffset] & 0x80) == 0x80)
            {
                var trackEventCode = _trackDataByteArray[trackDataOffset];

                trackDataOffset++;

                this.ParseMidiEvent(trackEventCode, ref trackDataOffset);
            }
            else
            {
                // Var-Len length
                var midiDataLength = this.ReadMidiVariableLengthValue(ref trackDataOffset) + 1;

                this.ValidDataOffset(trackDataOffset, midiDataLength - 1);

                // Copy data bytes.
                byte[] midiData = new byte[midiDataLength];

                // As with 0xF0, the message holds the 0xF7 status at index 0 followed by the
                // copied data.
                midiData[0] = 0xF7;

                Array.Copy(_trackDataByteArray, trackDataOffset, midiData, 1, midiData.Length - 1);

                // Insert to track.
                _midiTrackChunk.Insert(new MidiSystemInfoMessage(midiData), _currentTicksSum);

                // Skip this event.
                trackDataOffset += midiData.Length - 1;
            }
        }

        /// <summary>
        /// 解析 MIDI 系统公共事件。
        /// </summary>
        /// <param name="eventHeadCode">事件头编码。</param>
        /// <param name="trackDataOffset">偏移。</param>
        private void ParseMidiSysCommonMessage(int eventHeadCode, ref long trackDataOffset)
        {
            this.ValidDataOffset(trackDataOffset);

            // Running status is cleared for system common messages as well.
            _eventHeadCode = 0;  // Clear running status.

            var messageBuild = new MidiSystemCommonMessageBuild
            {
                MidiSystemCommonType = (MidiSystemCommonType)eventHeadCode
            };

            // Differentiate the amount of data bytes to read.
            switch ((MidiSystemCommonType)eventHeadCode)
            {
                case MidiSystemCommonType.MidiTimeCode:  // 1data byte
                    messageBuild.Data1 = _trackDataByteArray[trackDataOffset];

                    trackDataOffset++;
                    break;

                // Song Position Pointer takes two data bytes, stored as Data1 then Data2, and
                // checks the second itself; Time Code and Song Select take one, Tune Request none.
                case MidiSystemCommonType.SongPositionPointer: // 2data bytes
                    messageBuild.Data1 = _trackDataByteArray[trackDataOffset];

                    trackDataOffset++;
                    this.ValidDataOffset(trackDataOffset);

                    messageBuild.Data2 = _trackDataByteArray[trackDataOffset];

                    trackDataOffset++;
                    break;

                case MidiSystemCommonType.SongSelect:// 1data byte
                    messageBuild.Data1 = _trackDataByteArray[trackDataOffset];

                    trackDataOffset++;
                    break;
                case MidiSystemCommonType.TuneRequest:
                    break;
            }

            // The built message is inserted at the current tick through the builder's
            // MidiSystemInfoMessage property.
            messageBuild.Build();

            // Insert into track.
            _midiTrackChunk.Insert(messageBuild.MidiSystemInfoMessage, _currentTicksSum);
        }

        /// <summary>
        /// 解析 MIDI 系统实时事件。
        /// </summary>
        /// <param name="eventHeadCode">事件头编码。</param>
        private void ParseMidiSysRealTimeMessage(int eventHeadCode)
        {
            // Real-time messages carry no data bytes, so the offset is untouched, the shared
            // static message for the type is inserted, and the running status is left as it was.
            MidiSystemRealTimeMessage midiSystemRealTimeMessage;
            switch ((MidiSystemRealTimeType)eventHeadCode)
            {
                case MidiSystemRealTimeType.ActiveSense:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.ActiveSenseMessage;
                    break;

                case MidiSystemRealTimeType.Clock:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.ClockMessage;
                    break;

                case MidiSystemRealTimeType.Continue:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.ContinueMessage;
                    break;

                case MidiSystemRealTimeType.Reset:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.ResetMessage;
                    break;

                case MidiSystemRealTimeType.Start:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.StartMessage;
                    break;

                case MidiSystemRealTimeType.Stop:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.StopMessage;
                    break;

                case MidiSystemRealTimeType.Tick:
                    midiSystemRealTimeMessage = MidiSystemRealTimeMessage.TickMessage;
                    break;

                default:
                    // A code defined in the enum but given no case here throws.
                    throw new ArgumentOutOfRangeException(nameof(eventHeadCode), eventHeadCode, null);
            }

            // Insert into track.
            _midiTrackChunk.Insert(midiSystemRealTimeMessage, _currentTicksSum);
        }
        #endregion

        #region Other Private Methods
        /// <summary>
        /// 对于音轨根据数据内容不同，文件中存储的长度表达范围的动态变化的信息，此函数根据偏移值计算出数据。
        /// </summary>
        /// <param name="trackDataOffset">偏移值。</param>
        /// <returns>计算后的数据。</returns>
        private int ReadMidiVariableLengthValue(ref long trackDataOffset)
        {
            // Each byte contributes its low seven bits, most significant group first, and a set
            // top bit means another byte follows: 81 48 gives (1 << 7) | 0x48 = 200, and a single
            // 00 gives 0.
            var midiVariable = 0;

            byte midiDataSegment;
            do
            {
                // Each byte is bounds-checked, so a value still continuing at the end of the slice
                // throws FileFormatException.
                this.ValidDataOffset(trackDataOffset);

                midiDataSegment = _trackDataByteArray[trackDataOffset];
                trackDataOffset++;
                midiVariable = (midiVariable << 7) | (midiDataSegment & 0x7F);
            }
            while ((midiDataSegment & 0x80) > 0);

            return midiVariable;
        }

        private void ValidDataOffset()
        {
        }

        /// <summary>
        /// Ranges are checked against the current track slice and fail with FileFormatException;
        /// amount defaults to one byte, and a range ending exactly at the slice end passes.
        /// </summary>
        private void ValidDataOffset(long trackDataOffset, long amount = 1)
        {
            if (trackDataOffset < 0 || amount < 0 || trackDataOffset + amount > _trackDataByteArray.Length)
            {
                throw new FileFormatException("解析 MIDI 音轨数据时，数据长度超出音轨范围。");
            }
        }

        /// <summary>
        /// The declared length must fit between the offset and the end of the file, and the copy
        /// gives the track parser its own zero-based array.
        /// </summary>
        private static byte[] GetTrackDataByteArray(byte[] midiDataByteArray, long midiDataOffset, long length)
        {
            if (length < 0 || midiDataOffset < 0 || midiDataOffset + length > midiDataByteArray.Length)
            {
                throw new FileFormatException("解析 MIDI 音轨数据块时，发现数据块长度超出文件范围。");
            }

            byte[] trackDataByteArray = new byte[length];
            Array.Copy(midiDataByteArray, midiDataOffset, trackDataByteArray, 0, length);
            return trackDataByteArray;
        }
        #endregion
    }
}
