/*
 * Checks the MIDI reader, writer and track editing against small hand-built files written to the
 * temp folder. Events flattens a track's linked event chain into "tick:hex" strings, so whole
 * tracks compare as arrays. TestMidi, with its expected Track0 and Track1 lists, is shared by the
 * reading, round-trip and bad-header tests. The round-trip and Insert tests write with
 * MidiFileWrite and parse the output again, so the same expected strings check both directions.
 */
using System.IO;
using Sytazo.Windows.MidiCore;

namespace Tests.MidiCore;

public class MidiFileTests
{
    /// <summary>
    /// Format 1, two tracks, 96 PPQN. Track 1 holds a one-data-byte program change, running
    /// status, a velocity-0 note-on and a two-byte delta.
    /// </summary>
    internal static readonly byte[] TestMidi =
    [
        .. "MThd"u8, 0, 0, 0, 6, 0, 1, 0, 2, 0, 0x60,
        .. "MTrk"u8, 0, 0, 0, 27,
        0x00, 0xFF, 0x03, 0x04, .. "Test"u8,
        0x00, 0xFF, 0x51, 0x03, 0x07, 0xA1, 0x20,
        0x00, 0xFF, 0x58, 0x04, 0x06, 0x03, 0x18, 0x08,
        0x00, 0xFF, 0x2F, 0x00,
        .. "MTrk"u8, 0, 0, 0, 27,
        0x00, 0xC0, 0x05,
        0x00, 0x90, 0x3C, 0x64,
        0x60, 0x3C, 0x00,
        0x00, 0x90, 0x40, 0x64,
        0x60, 0x80, 0x40, 0x40,
        0x81, 0x00, 0xB0, 0x07, 0x64,
        0x00, 0xFF, 0x2F, 0x00,
    ];

    /// <summary>
    /// The expected lists put end-of-track one tick after the track's last event, although its
    /// delta byte in the file is 0.
    /// </summary>
    internal static readonly string[] Track0 = ["0:FF030454657374", "0:FF510307A120", "0:FF580406031808", "1:FF2F00"];
    /// <summary>
    /// Ticks add up the deltas: 0x60 is 96, so the running-status bytes 3C 00 land at 96 and reuse
    /// status 90, and the two-byte variable-length delta 81 00 is 1×128+0 = 128, moving the control
    /// change from 192 to 320.
    /// </summary>
    internal static readonly string[] Track1 = ["0:C005", "0:903C64", "96:903C00", "96:904064", "192:804040", "320:B00764", "321:FF2F00"];

    internal static string WriteTemp(byte[] bytes)
    {
        var path = Path.Combine(Path.GetTempPath(), $"midi-{Guid.NewGuid():N}.mid");
        File.WriteAllBytes(path, bytes);
        return path;
    }

    internal static string[] Events(MidiTrackChunk track)
    {
        var list = new List<string>();
        for (var e = track.FirstMidiEvent; e != null; e = e.NextMidiEvent)
            list.Add($"{e.AbsoluteStartTicks}:{Convert.ToHexString(e.MidiMessage.GetMessageByteArray())}");
        return list.ToArray();
    }

    [Fact]
    public void ReadsHeaderTracksAndNotes()
    {
        var file = new MidiFile(WriteTemp(TestMidi));

        Assert.Equal(MidiFormatType.MultipleTrackChunk, file.MidiHeaderChunkInfo.MidiFomat);
        Assert.Equal(2, file.MidiHeaderChunkInfo.MidiTrackSum);
        Assert.Equal(96, file.MidiHeaderChunkInfo.MidiTick);
        Assert.Equal(SequenceType.Ppqn, file.MidiHeaderChunkInfo.MidiSequenceType);
        Assert.Equal(Track0, Events(file.MidiTrackChunkList[0]));
        Assert.Equal(Track1, Events(file.MidiTrackChunkList[1]));
        Assert.Equal(321, file.MaxTrackLength);

        // The velocity-0 note-on releases note 60; it is no note of its own.
        var notes = Assert.Single(file.MidiNoteList);
        // Both notes last 96 ticks: note 60 runs from its note-on at 0 to the velocity-0 note-on
        // at 96, and note 64 from 96 to its note-off at 192.
        Assert.Equal(["通道：0, 音符：60, 开始时间：0, 持续时间：96", "通道：0, 音符：64, 开始时间：96, 持续时间：96"],
            notes.Select(n => n.ToString()));
    }

    [Fact]
    public void NoteOffEndsTheNoteOfItsOwnPitch()
    {
        byte[] bytes =
        [
            .. "MThd"u8, 0, 0, 0, 6, 0, 0, 0, 1, 0, 0x60,
            .. "MTrk"u8, 0, 0, 0, 20,
            0x00, 0x90, 0x3C, 0x64,
            0x00, 0x90, 0x40, 0x64,
            0x30, 0x80, 0x40, 0x40,
            0x30, 0x80, 0x3C, 0x40,
            0x00, 0xFF, 0x2F, 0x00,
        ];

        // Note 64 starts together with note 60 but is released first, after delta 0x30 = 48, so
        // the durations 96 and 48 hold only if each note-off is paired by pitch rather than with
        // the oldest open note.
        var notes = Assert.Single(new MidiFile(WriteTemp(bytes)).MidiNoteList);

        Assert.Equal(["通道：0, 音符：60, 开始时间：0, 持续时间：96", "通道：0, 音符：64, 开始时间：0, 持续时间：48"],
            notes.Select(n => n.ToString()));
    }

    [Fact]
    public void ReadsAFileWithSixteenTracks()
    {
        byte[] emptyTrack = [.. "MTrk"u8, 0, 0, 0, 4, 0x00, 0xFF, 0x2F, 0x00];
        // Each empty track is 12 bytes: the 8-byte chunk header plus a 4-byte body holding only
        // end-of-track.
        byte[] bytes = [.. "MThd"u8, 0, 0, 0, 6, 0, 1, 0, 16, 0, 0x60, .. Enumerable.Repeat(emptyTrack, 16).SelectMany(t => t)];

        var file = new MidiFile(WriteTemp(bytes));

        Assert.Equal(16, file.MidiHeaderChunkInfo.MidiTrackSum);
        Assert.Equal(16, file.MidiTrackChunkList.Count);
    }

    [Fact]
    public void WrittenFileReadsBackToTheSameEvents()
    {
        var file = new MidiFile(WriteTemp(TestMidi));
        // The test does not create this subfolder before writing into it.
        var path = Path.Combine(Path.GetTempPath(), $"midi-{Guid.NewGuid():N}", "out.mid");

        Assert.True(new MidiFileWrite(path, file.MidiHeaderChunkInfo, file.MidiTrackChunkList).WriteToFile());

        var again = new MidiFile(path);
        Assert.Equal(Track0, Events(again.MidiTrackChunkList[0]));
        Assert.Equal(Track1, Events(again.MidiTrackChunkList[1]));
    }

    [Fact]
    public void InsertKeepsTickOrderAndFileOrderOnTies()
    {
        var track = new MidiTrackChunk();
        track.Insert(new MidiNoteMessage(MidiNoteCommandType.NoteOn, 0, 60, 100), 96);
        track.Insert(new MidiNoteMessage(MidiNoteCommandType.ControlChange, 0, 7, 100), 0);
        track.Insert(new MidiNoteMessage(MidiNoteCommandType.NoteOff, 0, 60), 192);
        track.Insert(new MidiNoteMessage(MidiNoteCommandType.ProgramChange, 0, 5), 0);
        // The two tick-0 events keep the order they were inserted in, the note-off without a
        // velocity writes 00, and end-of-track lands one tick after the last event.
        string[] expected = ["0:B00764", "0:C005", "96:903C64", "192:803C00", "193:FF2F00"];
        Assert.Equal(expected, Events(track));

        var header = new MidiFileHeaderChunk { MidiFomat = MidiFormatType.SingleTrackChunk, MidiTrackSum = 1 };
        var path = WriteTemp([]);
        Assert.True(new MidiFileWrite(path, header, [track]).WriteToFile());
        Assert.Equal(expected, Events(new MidiFile(path).MidiTrackChunkList.Single()));

        track.Clear();
        // After Clear the one remaining event is end-of-track, and it moves to tick 1 when an
        // event is added at 0.
        Assert.Equal(1, track.MidiEventSum);
        track.Insert(new MidiNoteMessage(MidiNoteCommandType.ProgramChange, 0, 5), 0);
        Assert.Equal(["0:C005", "1:FF2F00"], Events(track));
    }

    [Fact]
    public void RejectsBadHeaders()
    {
        byte[] badLabel = [.. TestMidi];
        // Offset 3 is the last letter of the MThd tag, offset 7 is the low byte of the header
        // length 6, and offset 17 is the last letter of the first MTrk tag, because the header
        // chunk takes 14 bytes.
        badLabel[3] = (byte)'x';
        byte[] badLength = [.. TestMidi];
        badLength[7] = 7;
        byte[] badTrackLabel = [.. TestMidi];
        badTrackLabel[17] = (byte)'x';

        Assert.Throws<FileFormatException>(() => new MidiFileParse(badLabel));
        Assert.Throws<FileFormatException>(() => new MidiFileParse(badLength));
        Assert.Throws<FileFormatException>(() => new MidiFileParse(badTrackLabel));

        var header = new MidiFileHeaderChunk();
        Assert.Throws<ArgumentOutOfRangeException>(() => header.MidiTick = 100);
        Assert.Throws<ArgumentOutOfRangeException>(() => header.MidiTrackSum = 0x10000);

        // An SMPTE division keeps the negated frame rate in its high byte.
        header.SetSmpteDeltaTime(25);
        Assert.Equal(SequenceType.Smpte, header.MidiSequenceType);
        // Length 6, format 0 and track count 0 come before the division word, and -25 stored as a
        // byte is 0xE7, with the low byte left at 0.
        Assert.Equal("0000000600000000E700", Convert.ToHexString(header.GetMidiChunkBodyByteArray()));
    }
}
