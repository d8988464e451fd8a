/*
 * Real-time short message made from a type alone, with the type's value used as the whole packed
 * value; static fields hold one shared message for each real-time type.
 */
namespace Sytazo.Windows.MidiCore
{
    public class MidiSystemRealTimeMessage : MidiShortMessage
    {
        public MidiSystemRealTimeMessage(MidiSystemRealTimeType type) : 
            base(MidiMessageType.SystemRealTime, (uint) type)
        {
        }

        /// <summary>
        /// Casts the whole packed value back to the type, not just the status byte.
        /// </summary>
        public MidiSystemRealTimeType MidiSystemRealTimeType => (MidiSystemRealTimeType) IntMessage;

        /// <summary>
        /// Because equality uses only the packed value, a newly built message of the same type
        /// equals its shared instance.
        /// </summary>
        public static readonly MidiSystemRealTimeMessage StartMessage = new(MidiSystemRealTimeType.Start);
        public static readonly MidiSystemRealTimeMessage ContinueMessage = new(MidiSystemRealTimeType.Continue);
        public static readonly MidiSystemRealTimeMessage StopMessage = new(MidiSystemRealTimeType.Stop);
        public static readonly MidiSystemRealTimeMessage ClockMessage = new(MidiSystemRealTimeType.Clock);
        public static readonly MidiSystemRealTimeMessage TickMessage = new(MidiSystemRealTimeType.Tick);
        public static readonly MidiSystemRealTimeMessage ActiveSenseMessage = new(MidiSystemRealTimeType.ActiveSense);
        public static readonly MidiSystemRealTimeMessage ResetMessage = new(MidiSystemRealTimeType.Reset);
    }
}
