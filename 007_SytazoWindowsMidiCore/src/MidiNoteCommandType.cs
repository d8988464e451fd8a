/*
 * Channel message commands with a zero low nibble; masking a status byte with 0xF0 gives the
 * command, and the low four bits give the channel.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 通道消息的命令（状态字节的高 4 位）
    /// </summary>
    public enum MidiNoteCommandType : byte
    {
        NoteOff = 0x80,
        NoteOn = 0x90,
        PolyPhonicAfterTouch = 0xA0,
        ControlChange = 0xB0,
        ProgramChange = 0xC0,
        ChannelAfterTouch = 0xD0,
        PitchWheelChange = 0xE0,
    }
}
