/*
 * Exception that carries a winmm result code; besides the general codes 0 to 20 defined in
 * DeviceException, it names the MIDI-specific codes, which start at 64.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 设备的异常情况 [MMSYSERR_ 类信息]
    /// </summary>
    public class MidiDeviceException : DeviceException
    {
        public const int MidiErr_Unprepared = 64;
        public const int MidiErr_StillPlaying = 65;
        public const int MidiErr_NoMap = 66;
        public const int MidiErr_NotReady = 67;
        public const int MidiErr_NoDevice = 68;
        public const int MidiErr_InvalidSetup = 69;
        public const int MidiErr_BadOpenMode = 70;
        public const int MidiErr_Dont_Continue = 71;
        public const int MidiErr_LastError = 71;

        /// <summary>
        /// The code is stored unchanged, and nothing checks which range it falls in.
        /// </summary>
        public MidiDeviceException(int errCode): base(errCode)
        {

        }
    }

}
