/*
 * Playback states an IMidiPlayer exposes through its PlayerState property.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 播放器状态
    /// </summary>
    public enum PlayerState
    {
        Stop,
        Playing,
        Paused,
    }
}
