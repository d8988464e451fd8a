/*
 * Checks that the MIDI message types encode to the byte layout of the MIDI standard, that builders
 * produce messages and read them back, and that variable-length quantities round-trip. Each case
 * renders a message through GetMessageByteArray as hex. The comparison therefore holds a status
 * byte plus only as many data bytes as that message kind carries.
 */
using Sytazo.Windows.MidiCore;

namespace Tests.MidiCore;

public class MidiMessageTests
{
    [Fact]
    public void ShortMessagesCarryTheirOwnNumberOfDataBytes()
    {
        static string Hex(IMidiMessage m) => Convert.ToHexString(m.GetMessageByteArray());

        // Note on, channel 0: the status is 0x90 ORed with the channel, then 60 = 0x3C and 100 =
        // 0x64. Program change and channel aftertouch take a single data byte, so they give two
        // bytes.
        Assert.Equal("903C64", Hex(new MidiNoteMessage(MidiNoteCommandType.NoteOn, 0, 60, 100)));
        Assert.Equal("C105", Hex(new MidiNoteMessage(MidiNoteCommandType.ProgramChange, 1, 5)));
        Assert.Equal("D240", Hex(new MidiNoteMessage(MidiNoteCommandType.ChannelAfterTouch, 2, 64)));

        // A builder is filled through its properties, and Build must be called before its message
        // property is read.
        var common = new MidiSystemCommonMessageBuild { MidiSystemCommonType = MidiSystemCommonType.SongSelect, Data1 = 3 };
        common.Build();
        Assert.Equal("F303", Hex(common.MidiSystemInfoMessage));
        // Song position pointer carries two data bytes and tune request carries none. The start
        // real-time message is the single status byte.
        Assert.Equal("F20102", Hex(new MidiSystemCommonMessage(MidiSystemCommonType.SongPositionPointer, 1, 2)));
        Assert.Equal("F6", Hex(new MidiSystemCommonMessage(MidiSystemCommonType.TuneRequest)));
        Assert.Equal("FA", Hex(MidiSystemRealTimeMessage.StartMessage));
    }

    [Fact]
    public void BuildersMakeTempoAndCachedNoteMessages()
    {
        var tempo = new MidiTempoChangeBuild { MidiTempo = 500000 };
        tempo.Build();
        // A tempo meta event is 0xFF, type 0x51, length 3, then 500000 as the three big-endian
        // bytes 0x07A120. Building from that message reads the same tempo back.
        Assert.Equal("FF510307A120", Convert.ToHexString(tempo.MidiMetaMessage.GetMessageByteArray()));
        Assert.Equal(500000, new MidiTempoChangeBuild(tempo.MidiMetaMessage).MidiTempo);
        // A tempo payload of two bytes throws ArgumentException, and so does a raw meta event
        // whose type byte is refused.
        Assert.Throws<ArgumentException>(() => new MidiMetaMessage(MidiMetaMessageType.Tempo, [1, 2]));
        Assert.Throws<ArgumentException>(() => new MidiMetaMessage([0xFF, 0x60, 0x00]));

        var first = new MidiNoteMessageBuild { MidiNoteCommandType = MidiNoteCommandType.NoteOn, Data1 = 61, Data2 = 90 };
        first.Build();
        // A builder seeded from an existing message and built without changes hands back that same
        // instance rather than a new one.
        var second = new MidiNoteMessageBuild(first.MidiNoteMessage);
        second.Build();
        Assert.Same(first.MidiNoteMessage, second.MidiNoteMessage);
    }

    [Theory]
    [InlineData(0, "00")]
    [InlineData(127, "7F")]
    [InlineData(128, "8100")]
    [InlineData(0x0FFFFFFF, "FFFFFF7F")]
    public void VariableLengthValuesRoundTrip(int value, string hex)
    {
        // Seven bits go in each byte, with the high bit set on every byte but the last. So 128
        // becomes 0x81 0x00, and 0x0FFFFFFF, the largest four-byte value, becomes FF FF FF 7F.
        var bytes = MidiVaribleLengthValue.ConvertIntToMidiVaribleLengthValue(value);
        Assert.Equal(hex, Convert.ToHexString(bytes));
        Assert.Equal(value, MidiVaribleLengthValue.ParseIntFromByteArray(bytes, 0));
    }
}
