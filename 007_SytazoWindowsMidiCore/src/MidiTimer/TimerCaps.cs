namespace Sytazo.Windows.MidiCore.MidiTimer
{
    /// <summary>
    /// Multimedia timer capabilities.
    /// </summary>
    public struct TimerCaps
    {
        /// <summary>
        /// Minimum supported period in milliseconds.
        /// </summary>
        public int PeriodMin;
        /// <summary>
        /// Maximum supported period in milliseconds.
        /// </summary>
        public int PeriodMax;

        /// <summary>
        /// Default timer capabilities.
        /// </summary>
        public static TimerCaps Default
        {
            get
            {
                // A new value is built on each read. A 1 ms minimum with an int.MaxValue maximum
                // leaves the period effectively unbounded above.
                return new TimerCaps
                {
                    PeriodMax = int.MaxValue,
                    PeriodMin = 1,
                };
            }
        }
    }
}
