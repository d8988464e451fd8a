/*
 * Loads a MIDI file on a BackgroundWorker thread and exposes its tracks as a writable collection
 * of MidiTrackChunk. A caller starts parsing with BackgroundWorkerOnDoWorkAsync. The worker fills
 * the shared MidiFile and then swaps in its header chunk. Completion, with any parse exception, is
 * announced through ParseCompleted. Add, Clear and Remove keep the header's MidiTrackSum equal to
 * the track list count, and the time signature is read on demand from the first matching meta
 * event.
 */
namespace Sytazo.Windows.MidiCore
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using Sytazo.IO;

    /// <summary>
    /// Midi顺序器
    /// </summary>
    public class MidiSequencer : IComponent, ICollection<MidiTrackChunk>
    {
        /// <summary>
        /// Midi文件
        /// </summary>
        private readonly MidiFile _midiFile = new MidiFile();

        /// <summary>
        /// 获取Midi文件信息
        /// </summary>
        private MidiFileHeaderChunk _midiFileHeaderChunk = new MidiFileHeaderChunk();

        /// <summary>
        /// 后台线程
        /// </summary>
        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();
        private ISite _site;

        /// <summary>
        /// 析构
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// 构造
        /// </summary>
        public MidiSequencer()
        {
            // Handlers are attached once per instance. DoWork runs on a thread-pool thread, while
            // ProgressChanged and RunWorkerCompleted are raised through the synchronization
            // context captured when RunWorkerAsync is called, so a caller on a UI thread receives
            // the forwarded events on that thread.
            this._backgroundWorker.DoWork += this.BackgroundWorkerOnDoWork;
            this._backgroundWorker.ProgressChanged += this.BackgroundWorkerOnProgressChanged;
            this._backgroundWorker.RunWorkerCompleted += this.BackgroundWorkerOnRunWorkerCompleted;
            // Without this flag, ReportProgress on the worker throws InvalidOperationException and
            // ProgressChanged is never raised.
            this._backgroundWorker.WorkerReportsProgress = true;
        }

        /// <summary>
        /// 获取Midi轨道链表
        /// </summary>
        public List<MidiTrackChunk> MidiTrackChunkList
        {
            get { return this._midiFile.MidiTrackChunkList; }
        }

        /// <summary>
        /// 获取拍速信息
        /// </summary>
        public MidiBeatInfo MidiBeatInfo
        {
            // Recomputed on every read by scanning the tracks; nothing is cached.
            get { return this.GetMidiBeatInfo(); }
        }

        /// <summary>
        /// Midi音符链表
        /// </summary>
        public List<List<MidiNote>> MidiNoteList
        {
            get { return this._midiFile.MidiNoteList; }
        }

        public bool IsBusy
        {
            get { return this._backgroundWorker.IsBusy; }
        }

        /// <summary>
        /// Midi文件中的Midi序列类型
        /// </summary>
        public SequenceType MidiSequenceType
        {
            // Reads the default-constructed header until a completed parse replaces the header
            // field in BackgroundWorkerOnDoWork.
            get { return this._midiFileHeaderChunk.MidiSequenceType; }
        }

        public int MaxTrackLength
        {
            get { return this._midiFile.MaxTrackLength; }
        }

        /// <summary>
        /// Midi文件中的Midi格式
        /// </summary>
        public MidiFormatType MidiFormat
        {
            get
            {
                if (this._disposed) { }

                return this._midiFileHeaderChunk.MidiFomat;
            }
            set
            {
                if (this._disposed) { }
                if (this.IsBusy) { }

                // The value goes into whichever header object is current, and a later parse
                // reassigns that field.
                this._midiFileHeaderChunk.MidiFomat = value;
            }
        }

        /// <summary>
        /// 获取Midi文件称时信息
        /// </summary>
        public int MidiDivision
        {
            get
            {
                if (this._disposed) { }
                return this._midiFileHeaderChunk.MidiTick;
            }
        }

        public ISite Site
        {
            get { return this._site; }
            set { this._site = value; }
        }

        /// <summary>
        /// Midi轨道块数量
        /// </summary>
        public int Count
        {
            get
            {
                if (this._disposed) { }
                // Counts the live track list rather than reading the header's MidiTrackSum.
                return this.MidiTrackChunkList.Count;
            }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                if (this._disposed) { }
                return false;
            }
        }

        /// <summary>
        /// 后台线程改变事件
        /// </summary>
        public event ProgressChangedEventHandler BackGroundWorkerChanged;

        /// <summary>
        /// 解析Midi文件成功事件
        /// </summary>
        internal event EventHandler<LoadMidiEventArg> ParseCompleted;
        /// <summary>
        /// 析构完成事件
        /// </summary>
        public event EventHandler Disposed;
        /// <summary>
        /// Starts parsing the named file off the calling thread, passing the name as the worker
        /// argument. If the worker is already running, RunWorkerAsync throws
        /// InvalidOperationException, which is caught and logged here, so a second request while
        /// busy is dropped rather than queued.
        /// </summary>
        internal void BackgroundWorkerOnDoWorkAsync(string fileName)
        {
            if (!this._disposed && !this.IsBusy)
            {
                // This assertion exists only in debug builds and is checked only while not
                // disposed and idle.
                Debug.Assert(!string.IsNullOrEmpty(fileName));
            }
            try
            {
                this._backgroundWorker.RunWorkerAsync(fileName);
            }
            catch (Exception ex)
            {
                Log.Error("后台线程异常", ex);
            }
        }

        public void Dispose()
        {
            if (this._disposed) { }
            this._disposed = true;
            // Disposed is raised on every call, including repeated ones.
            this.Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 获取迭代器
        /// </summary>
        /// <returns></returns>
        public IEnumerator<MidiTrackChunk> GetEnumerator()
        {
            if (this._disposed) { }
            // The List enumerator throws if tracks are added or removed while it is in use.
            return this.MidiTrackChunkList.GetEnumerator();
        }

        /// <summary>
        /// 加入新的Midi轨道块
        /// </summary>
        /// <param name="item">Midi轨道块</param>
        public void Add(MidiTrackChunk item)
        {
            if (this._disposed) { }
            this.MidiTrackChunkList.Add(item);
            // Keeps the header's track total in step with the list; for example, adding a third
            // track sets MidiTrackSum to 3.
            this._midiFileHeaderChunk.MidiTrackSum = this.MidiTrackChunkList.Count;
        }

        /// <summary>
        /// 清空所有的全部Midi轨道块
        /// </summary>
        public void Clear()
        {
            if (this._disposed) { }
            this.MidiTrackChunkList.Clear();
            this._midiFileHeaderChunk.MidiTrackSum = this.MidiTrackChunkList.Count;
        }

        /// <summary>
        /// 判断是否包含某个Midi轨道块
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(MidiTrackChunk item)
        {
            if (this._disposed) { }
            return this.MidiTrackChunkList.Contains(item);
        }

        /// <summary>
        /// 拷贝Midi轨道块到相应数组
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(MidiTrackChunk[] array, int arrayIndex)
        {
            if (this._disposed) { }
            this.MidiTrackChunkList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// 判断相关Midi轨道块是否存在于序列中，如果存在，则删除
        /// </summary>
        /// <param name="midiTrackChunk">被删除的MidiTrackChunk</param>
        /// <returns></returns>
        public bool Remove(MidiTrackChunk midiTrackChunk)
        {
            if (this._disposed) { }
            bool result = this.MidiTrackChunkList.Remove(midiTrackChunk);
            // The total is only rewritten when an item was actually removed.
            if (result) { this._midiFileHeaderChunk.MidiTrackSum = this.MidiTrackChunkList.Count; }
            return result;
        }

        /// <summary>
        /// 获取拍速
        /// </summary>
        /// <returns>拍速</returns>
        private MidiBeatInfo GetMidiBeatInfo()
        {
            // Returned unchanged, with default fields, when no track contains a time signature.
            var midiBeatInfo = new MidiBeatInfo();
            foreach (MidiTrackChunk midiTrackChunk in this._midiFile.MidiTrackChunkList)
            {
                // Each track's events are followed through NextMidiEvent until it returns null.
                for (MidiEvent midiEvent = midiTrackChunk.FirstMidiEvent; midiEvent != null; midiEvent = midiEvent.NextMidiEvent)
                {
                    if (midiEvent.MidiMessage is MidiMetaMessage metaMessage &&
                        metaMessage.MidiMetaMessageType == MidiMetaMessageType.TimeSignature)
                    {
                        byte[] bodyByteArray = metaMessage.GetBodyByteArray();
                        // The time signature body stores the numerator directly and the
                        // denominator as a power of two: for 6/8 the bytes are 6 and 3, giving
                        // Molecule 6 and Denominator 2^3 = 8.
                        midiBeatInfo.Molecule = bodyByteArray[0];
                        midiBeatInfo.Denominator = GetPow(2, bodyByteArray[1]);

                        // The first time signature found, searching tracks in list order, wins and
                        // ends the scan.
                        return midiBeatInfo;
                    }
                }
            }

            return midiBeatInfo;
        }

        /// <summary>
        /// 后台线程执行
        /// </summary>
        private void BackgroundWorkerOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            var fileName = doWorkEventArgs.Argument as string;
            // A missing or non-string argument ends the work without parsing.
            if (null == fileName) { return; }

            // An exception thrown here is caught by BackgroundWorker and delivered as
            // RunWorkerCompletedEventArgs.Error, which reaches ParseCompleted.
            this._midiFile.ParseFile(fileName);
            // The header is swapped only after ParseFile returns, so the header-backed properties
            // change on the worker thread.
            this._midiFileHeaderChunk = this._midiFile.MidiHeaderChunkInfo;
        }

        /// <summary>
        /// 执行相关进度条变化事件
        /// </summary>
        private void BackgroundWorkerOnProgressChanged(object sender, ProgressChangedEventArgs progressChangedEventArgs)
        {
            this.BackGroundWorkerChanged?.Invoke(this, progressChangedEventArgs);
        }

        /// <summary>
        /// 执行相关闭运行完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="runWorkerCompletedEventArgs"></param>
        private void BackgroundWorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // Error is null when parsing finished without an exception.
            this.ParseCompleted?.Invoke(this, new LoadMidiEventArg(runWorkerCompletedEventArgs.Error));
        }

        #region IEnumerator
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (this._disposed) { }
            return this.GetEnumerator();
        }

        /// <summary>
        /// 获取次方
        /// </summary>
        private static int GetPow(int x, int y)
        {
            // Computes an integer power by repeated multiplication: a y of 0 yields 1, and
            // GetPow(2, 3) loops three times to give 8.
            int result = 1;
            for (var i = 0; i < y; i++)
            {
                result *= x;
            }

            return result;
        }

        #endregion IEnumerator
    }
}
