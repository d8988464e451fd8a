/*
 * Holds a MIDI track as a doubly linked list of MidiEvent nodes, ordered by AbsoluteStartTicks,
 * with one end-of-track event as the last node. Insert places each event after any events at the
 * same tick and keeps the end-of-track tick past the latest event. Clear cuts the list back to
 * that one node. GetMidiChunkBodyByteArray serializes the list, and the base class prefixes the
 * "MTrk" label. TickIterator replays the events while yielding one tick at a time.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// MIDI 音轨
    /// </summary>
    public class MidiTrackChunk: MidiChunkBase
    {
        /// <summary>
        /// Counts every inserted event including the end-of-track event, so a new track reports 1.
        /// </summary>
        private int _midiEventSum;
        private MidiEvent _firstMidiEvent;
        private readonly MidiEndOfTrackEvent _midiEndOfTrackEvent;
        private const string _midiTrackChunkLabel = "MTrk";

        /// <summary>
        /// 初始化 MidiTrackChunk 类型的新实例
        /// </summary>
        public MidiTrackChunk():base(_midiTrackChunkLabel)
        {
            // With no first event yet, Insert makes the end-of-track event the first node, and its
            // tick stays 0 because it has no predecessor.
            _midiEndOfTrackEvent = new MidiEndOfTrackEvent(this, 0);
            Insert(MidiEndOfTrackEvent);
        }

        /// <summary>
        /// 获取 MIDI 音轨中含有的所有 MIDI 消息数量的总和
        /// </summary>
        public int MidiEventSum { get => _midiEventSum; private set => _midiEventSum = value; }

        /// <summary>
        /// 获取 MIDI 音轨的 Ticks 总和（即停止事件的绝对时间点）
        /// </summary>
        public int MidiTrackTicksSum { get => MidiEndOfTrackEvent.AbsoluteStartTicks; }

        /// <summary>
        /// 获取音轨中时间离绝对位置 0 点最近的 MIDI 消息
        /// </summary>
        public MidiEvent FirstMidiEvent { get => _firstMidiEvent; private set => _firstMidiEvent = value; }
        /// <summary>
        /// 获取 MIDI 音轨中的停止事件
        /// </summary>
        public MidiEndOfTrackEvent MidiEndOfTrackEvent => _midiEndOfTrackEvent;

        /// <summary>
        /// 向当前的 MIDI 音轨插入新的事件
        /// </summary>
        /// <param name="newMidiEvent">要插入的新的事件</param>
        public void Insert(MidiEvent newMidiEvent)
        {
            if (newMidiEvent == null) throw new ArgumentNullException(nameof(newMidiEvent));

            // Reached only from the constructor, since Clear leaves the end-of-track event as the
            // first node.
            if (FirstMidiEvent == null) FirstMidiEvent = newMidiEvent;
            // 如果是空的 || 事件是插入 EndOfTrack || 绝对事件小于当前的第一个事件，就插入到第一个事件前面
            else if (FirstMidiEvent == MidiEndOfTrackEvent || newMidiEvent.AbsoluteStartTicks < FirstMidiEvent.AbsoluteStartTicks)
            {
                // Ties go after the events with the same tick, found by the backward walk below.
                newMidiEvent.PreviousMidiEvent = null;
                // For example, with events at 5 and 10, a new event at 3 becomes the first node.
                newMidiEvent.NextMidiEvent = FirstMidiEvent;
                FirstMidiEvent.PreviousMidiEvent = newMidiEvent;

                FirstMidiEvent = newMidiEvent;
            }
            else
            {
                // 从事件队列的最后往上遍历（MidiEvent 被设计为：每大于或等于一个事件 MidiEvent 都应当作为前一个事件或后一个事件即上一个或者下一个事件）
                var currentMidiEvent = MidiEndOfTrackEvent.PreviousMidiEvent;
                while (currentMidiEvent.AbsoluteStartTicks > newMidiEvent.AbsoluteStartTicks) currentMidiEvent = currentMidiEvent.PreviousMidiEvent;

                // The backward walk stops at the last event whose tick is not greater, and the new
                // event is linked after it. With events at 5, 10 and 10, a new event at 10 goes
                // after the second 10, and one at 7 goes after 5. The walk cannot pass the front,
                // because earlier events were handled above.
                newMidiEvent.PreviousMidiEvent = currentMidiEvent;
                newMidiEvent.NextMidiEvent = currentMidiEvent.NextMidiEvent;

                currentMidiEvent.NextMidiEvent = newMidiEvent;
                newMidiEvent.NextMidiEvent.PreviousMidiEvent = newMidiEvent;
            }

            // The end-of-track event stays one tick after the latest event. Only Clear moves it
            // back.
            if (MidiEndOfTrackEvent.PreviousMidiEvent != null) MidiEndOfTrackEvent.SetMidiEventAbsoluteStartTicks(Math.Max(MidiEndOfTrackEvent.AbsoluteStartTicks, newMidiEvent.AbsoluteStartTicks + 0x01));

            // For example, with end-of-track at 11, an event at 20 moves it to 21, while one at 4
            // leaves it at 11.
            MidiEventSum++;
        }

        /// <summary>
        /// 向当前的 MIDI 音轨插入新的事件
        /// </summary>
        /// <param name="iMidiMessage">要插入的新的事件的宣示</param>
        /// <param name="absoluteStartTicks">要插入的新的事件的绝对开始时间点</param>
        public void Insert(IMidiMessage iMidiMessage, int absoluteStartTicks)
        {
            if (absoluteStartTicks < 0) throw new ArgumentOutOfRangeException(nameof(absoluteStartTicks));
            if (iMidiMessage == null) throw new ArgumentNullException(nameof(iMidiMessage));
            
            // The wrapping MidiEvent is owned by this track.
            Insert(new MidiEvent(this, absoluteStartTicks, iMidiMessage));
        }

        /// <summary>
        /// 清除当前 MidiTrackChunk 中的所有事件（MidiEndOfTrackEvent 除外）
        /// </summary>
        public void Clear()
        {
            // A track holding only the end-of-track event has nothing to clear.
            if (MidiEndOfTrackEvent.PreviousMidiEvent == null) return;
            FirstMidiEvent = MidiEndOfTrackEvent;
            // Cutting the one link before end-of-track drops every other event from the list at
            // once.
            MidiEndOfTrackEvent.PreviousMidiEvent.NextMidiEvent = null;
            MidiEndOfTrackEvent.PreviousMidiEvent = null;
            MidiEndOfTrackEvent.SetMidiEventAbsoluteStartTicks(0);
            // Set to 1 because the end-of-track event is still counted.
            MidiEventSum = 0x01;
        }

        /// <summary>
        /// 返回一个可遍历当前正在调用 <see cref="MidiTrackChunk"/> 中的所有元素的 <see cref="int"/> 迭代器
        /// <para>递增量为 <see cref="MidiFileHeaderChunk.MidiTick"/></para>
        /// <para>该迭代器遵循期间不可修改原数据集。如果要在迭代的时候修改原数据集，请先把当前的数据集复制一份再在复制的数据集上进行迭代器访问</para>
        /// </summary>
        /// <returns><see cref="int"/> 类型的迭代器</returns>
        public IEnumerable<int> TickIterator(int startPosition, MidiChannelChaser midiChannelChaser, MidiDispatcherMessage midiDispatcherMessage)
        {
            // Because this is an iterator method, these checks run on the first MoveNext, not when
            // TickIterator is called.
            if (startPosition < 0) throw new ArgumentOutOfRangeException(nameof(startPosition));
            if (midiChannelChaser == null) throw new ArgumentNullException(nameof(midiChannelChaser));
            if (midiDispatcherMessage == null) throw new ArgumentNullException(nameof(midiDispatcherMessage));
            var iterator = MidiEventIterator().GetEnumerator();
            var hasMoveNext = iterator.MoveNext();

            // Events before startPosition are replayed without yielding: note messages go to the
            // chaser, meta messages go to the dispatcher, and other types are skipped. Chase is
            // then called once.
            while (hasMoveNext && iterator.Current.AbsoluteStartTicks < startPosition)
            {
                var midiMessage = iterator.Current.MidiMessage;
                if (midiMessage.MidiMessageType == MidiMessageType.Note) midiChannelChaser.Process((MidiNoteMessage)midiMessage);
                else if (midiMessage.MidiMessageType == MidiMessageType.Meta) midiDispatcherMessage.Dispatch(midiMessage);
                hasMoveNext = iterator.MoveNext();
            }
            
            midiChannelChaser.Chase();

            // The loop ends once the end-of-track event is dispatched, so the last tick yielded is
            // its tick; if startPosition is past it, nothing is yielded.
            for (int currtPosition = startPosition; hasMoveNext;)
            {
                // Ticks with no event are yielded one by one until the next event's tick is
                // reached.
                if (currtPosition < iterator.Current.AbsoluteStartTicks)
                {
                    yield return currtPosition;
                    currtPosition++;
                    continue;
                }

                // The tick is yielded before its events are dispatched, so they go out when the
                // consumer asks for the next value. With events at 0 and 2, end-of-track at 3 and
                // start 1, ticks 1, 2 and 3 are yielded.
                yield return currtPosition;

                while (hasMoveNext && iterator.Current.AbsoluteStartTicks == currtPosition)
                {
                    midiDispatcherMessage.Dispatch(iterator.Current.MidiMessage);
                    hasMoveNext = iterator.MoveNext();
                }
                currtPosition++;

            }

            
        }

        /// <summary>
        /// 获取当前 MIDI 音轨内容的字节数组
        /// </summary>
        /// <returns>当前 MIDI 音轨内容的字节数组</returns>
        public override byte[] GetMidiChunkBodyByteArray()
        {
            var tempList = new List<byte>();
            var currentMidiEvent = FirstMidiEvent;
            while (currentMidiEvent != null)
            {
                tempList.AddRange(currentMidiEvent.GetMidiEventByteArrayWithTime());
                currentMidiEvent = currentMidiEvent.NextMidiEvent;
            }
            // The body length is prepended as 4 big-endian bytes; for example, 300 bytes give 00
            // 00 01 2C.
            tempList.InsertRange(0, ConvertIntToByteArray(tempList.Count));

            return tempList.ToArray();
        }

        private IEnumerable<MidiEvent> MidiEventIterator()
        {
            // Walks forward from the first event until a null next link.
            var currentMidiEvent = FirstMidiEvent;
            while (currentMidiEvent != null)
            {
                yield return currentMidiEvent;
                currentMidiEvent = currentMidiEvent.NextMidiEvent;
            }
        }
    }
}
