/*
 * Routes a MIDI message to one of five events according to its MidiMessageType, casting it to the
 * matching concrete message class and wrapping it in that class's event-args type. Real-time
 * messages are further split by their sub-type, and each sub-type is raised with a predefined args
 * value rather than a newly built one. Events are raised synchronously on the calling thread, so
 * every handler has finished by the time Dispatch returns. Raising goes through protected virtual
 * On… methods, which a derived class can override to intercept any category.
 */
using System;

namespace Sytazo.Windows.MidiCore
{

    public class MidiDispatcherMessage
    {
        public event EventHandler<MidiNoteMessageArgs> MidiNoteMsgDispatched;

        public event EventHandler<MidiSystemInfoMessageArgs> MidiSysInfoMsgDispatched;

        public event EventHandler<MidiSystemCommonMessageArgs> MidiSysComMsgDispatched;

        public event EventHandler<MidiSystemRealTimeMessageArgs> MidiSysRealTimeMsgDispatched;

        public event EventHandler<MidiMetaMessageArgs> MidiMetaMsgDispatched;

        /// <summary>
        /// Throws ArgumentNullException on null and ArgumentOutOfRangeException for a message type
        /// or real-time sub-type that is not listed. Each branch casts msg to the class matching
        /// its MidiMessageType, so the type value and the object's runtime class have to agree.
        /// </summary>
        public void Dispatch(IMidiMessage msg)
        {
            if (msg == null) throw new ArgumentNullException(nameof(msg));
            switch (msg.MidiMessageType)
            {
                case MidiMessageType.Meta:
                    OnMidiMetaMsgDispatched(new MidiMetaMessageArgs((MidiMetaMessage) msg));
                    break;
                case MidiMessageType.Note:
                    OnMidiNoteMsgDispatched(new MidiNoteMessageArgs((MidiNoteMessage) msg));
                    break;
                case MidiMessageType.SystemExcusive:
                    OnMidiSysInfoMsgDispatched(new MidiSystemInfoMessageArgs((MidiSystemInfoMessage) msg));
                    break;
                case MidiMessageType.SystemCommon:
                    OnMidiSysComMsgDispatched(new MidiSystemCommonMessageArgs((MidiSystemCommonMessage) msg));
                    break;
                case MidiMessageType.SystemRealTime:
                    // Every real-time sub-type is raised through the same event; handlers tell
                    // them apart by which predefined args value they receive.
                    switch (((MidiSystemRealTimeMessage) msg).MidiSystemRealTimeType)
                    {
                        case MidiSystemRealTimeType.ActiveSense:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Active);
                            break;
                        case MidiSystemRealTimeType.Stop:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Stop);
                            break;
                        case MidiSystemRealTimeType.Clock:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Clock);
                            break;
                        case MidiSystemRealTimeType.Continue:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Continue);
                            break;
                        case MidiSystemRealTimeType.Reset:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Reset);
                            break;
                        case MidiSystemRealTimeType.Start:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Start);
                            break;
                        case MidiSystemRealTimeType.Tick:
                            OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs.Tick);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each On… method raises its event only when at least one handler is attached; with none,
        /// the message is dropped.
        /// </summary>
        protected virtual void OnMidiNoteMsgDispatched(MidiNoteMessageArgs e)
        {
            MidiNoteMsgDispatched?.Invoke(this, e);
        }

        protected virtual void OnMidiSysInfoMsgDispatched(MidiSystemInfoMessageArgs e)
        {
            MidiSysInfoMsgDispatched?.Invoke(this, e);
        }

        protected virtual void OnMidiSysComMsgDispatched(MidiSystemCommonMessageArgs e)
        {
            MidiSysComMsgDispatched?.Invoke(this, e);
        }

        protected virtual void OnMidiSysRealTimeMsgDispatched(MidiSystemRealTimeMessageArgs e)
        {
            MidiSysRealTimeMsgDispatched?.Invoke(this, e);
        }

        protected virtual void OnMidiMetaMsgDispatched(MidiMetaMessageArgs e)
        {
            MidiMetaMsgDispatched?.Invoke(this, e);
        }
    }
}
