/*
 * Event data reporting how a load ended: a null exception means success, and otherwise it carries
 * the failure.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;

    public class LoadMidiEventArg : EventArgs
    {
        private readonly Exception _error;
        
        public Exception Error => _error;

        public bool Success => _error == null;

        public LoadMidiEventArg(Exception error)
        {
            _error = error;
        }
    }
}
