/*
 * Covers the playback side of the MIDI core: the sequencer loading a file on a worker and raising
 * ParseCompleted, a track's tick iterator feeding a chaser and a dispatcher, the stopper that
 * tracks held notes and pedals, and the internal clock. Tests that read a file reuse the sample
 * bytes and temp-file helper of MidiFileTests. The clock test hands the clock ManualTimer, so
 * ticks advance only when the test fires them.
 */
using Sytazo.Windows.MidiCore;
using Sytazo.Windows.MidiCore.MidiClock;
using Sytazo.Windows.MidiCore.MidiTimer;

namespace Tests.MidiCore;

public class MidiSequenceTests
{
    [Fact]
    public void SequencerParsesInTheBackground()
    {
        var sequencer = new MidiSequencer();
        // The parse finishes on another thread. The result is therefore awaited through a
        // completion source with a ten-second limit instead of being read straight after the call.
        var done = new TaskCompletionSource<LoadMidiEventArg>();
        sequencer.ParseCompleted += (_, e) => done.TrySetResult(e);

        sequencer.BackgroundWorkerOnDoWorkAsync(MidiFileTests.WriteTemp(MidiFileTests.TestMidi));

        Assert.True(done.Task.Wait(10000));
        Assert.True(done.Task.Result.Success);
        Assert.Equal(2, sequencer.Count);
        Assert.Equal(96, sequencer.MidiDivision);
        Assert.Equal((6, 8), (sequencer.MidiBeatInfo.Molecule, sequencer.MidiBeatInfo.Denominator));
    }

    [Fact]
    public void TickIteratorChasesStateThenDispatchesEachTick()
    {
        var track = new MidiFile(MidiFileTests.WriteTemp(MidiFileTests.TestMidi)).MidiTrackChunkList[1];
        var chaser = new MidiChannelChaser();
        var dispatcher = new MidiDispatcherMessage();
        var chased = new List<string>();
        var dispatched = new List<string>();
        var tick = 0;
        // Messages from the chaser and the dispatcher are recorded as hex. The dispatcher handlers
        // label each one with whatever the tick variable holds when they fire, and the loop body
        // updates that variable for each yielded tick.
        chaser.MidiChased += (_, e) => chased.AddRange(e.Msgs.Cast<IMidiMessage>().Select(m => Convert.ToHexString(m.GetMessageByteArray())));
        dispatcher.MidiNoteMsgDispatched += (_, e) => dispatched.Add($"{tick}:{Convert.ToHexString(e.MidiMessage.GetMessageByteArray())}");
        dispatcher.MidiMetaMsgDispatched += (_, e) => dispatched.Add($"{tick}:{e.MidiMessage.MidiMetaMessageType}");

        var ticks = new List<int>();
        // Starting at tick 100, state from earlier events is chased first. The iterator then
        // yields every tick up to the end of the track and dispatches the messages due on it.
        foreach (var t in track.TickIterator(100, chaser, dispatcher))
        {
            ticks.Add(t);
            tick = t;
        }

        // Only the program change before the start point is chased. Range(100, 222) is ticks 100
        // through 321, the last of which carries the end-of-track event.
        Assert.Equal(["C005"], chased);
        Assert.Equal(Enumerable.Range(100, 222), ticks);
        Assert.Equal(["192:804040", "320:B00764", "321:EndOfTrack"], dispatched);
        // Dispatch rejects a null message with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => dispatcher.Dispatch(null!));
    }

    [Fact]
    public void StopperReleasesHeldNotesAndPedals()
    {
        var stopper = new MidiChannelStopper();
        var sent = new List<string>();
        stopper.Stopped += (_, e) => sent.AddRange(e.MessageCollection.Cast<IMidiMessage>().Select(m => Convert.ToHexString(m.GetMessageByteArray())));

        // Note 64 is released again by a note on with velocity 0, and controller 64 on channel 1
        // is pressed with value 127.
        stopper.Process(new MidiNoteMessage(MidiNoteCommandType.NoteOn, 0, 60, 100));
        stopper.Process(new MidiNoteMessage(MidiNoteCommandType.NoteOn, 0, 64, 100));
        stopper.Process(new MidiNoteMessage(MidiNoteCommandType.NoteOn, 0, 64, 0));
        stopper.Process(new MidiNoteMessage(MidiNoteCommandType.ControlChange, 1, 64, 127));
        // AllSoundOff sends a note off for each note still held and a zero value for each
        // controller still down, then forgets them, so the second call sends nothing. 803C00
        // releases note 60 on channel 0, and B14000 sets controller 64 to 0 on channel 1.
        stopper.AllSoundOff();
        stopper.AllSoundOff();

        Assert.Equal(["803C00", "B14000"], sent);
    }

    [Fact]
    public void ClockTicksAtTheRateOfPpqnAndTempo()
    {
        var timer = new ManualTimer();
        var clock = new MidiInternalClock(timer) { MidiPpqn = 96 };
        int ticks = 0, firsts = 0;
        clock.Tick += (_, _) => ticks++;
        clock.BeforeFirstTick += (_, _) => firsts++;

        // 192 ticks in 1000 timer periods at 96 ppqn is two quarter notes per thousand periods,
        // which matches a starting tempo of 500000 microseconds per quarter. BeforeFirstTick fires
        // only once.
        clock.Continue();
        timer.Fire(1000);
        Assert.Equal((192, 192, 1), (ticks, clock.Ticks, firsts));

        var tempo = new MidiTempoChangeBuild { MidiTempo = 250000 };
        tempo.Build();
        // Halving the tempo to 250000 doubles the rate to 384 ticks for the next 1000 periods, so
        // 192 + 384 = 576.
        clock.Process(tempo.MidiMetaMessage);
        timer.Fire(1000);
        Assert.Equal(576, clock.Ticks);

        // Stop halts the timer, and SetTicks then moves the position while the clock is stopped.
        clock.Stop();
        clock.SetTicks(10);
        Assert.False(timer.Running);
        Assert.Equal(10, clock.Ticks);
    }

    /// <summary>
    /// Timer driven by hand: Fire raises Tick synchronously up to the given count and stops early
    /// once Stop clears Running. Period reports 1, the figure the tick counts above are worked out
    /// with.
    /// </summary>
    private sealed class ManualTimer : IMidiTimer
    {
        public event EventHandler? Tick;
        public int Period => 1;
        public bool Running { get; private set; }
        public void Start() => Running = true;
        public void Stop() => Running = false;
        public void Dispose() => Stop();

        public void Fire(int times)
        {
            for (var i = 0; i < times && Running; i++) Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
