/*
 * Buffers analytics events reported before a real collector exists, then replays them into one.
 * Every report method goes through Enqueue under a lock on the queue, and Flush drains the same
 * queue under the same lock. Events therefore replay in arrival order, and no event is added
 * during a drain. Once Capacity events are waiting, later ones are dropped without notice, and
 * feedback is never buffered.
 */
using System;
using System.Collections.Generic;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 启动之初的埋点收集：上报的事件先存下（最多 <see cref="Capacity"/> 条），有了真正的收集之后由 <see cref="Flush"/> 交给它
    /// </summary>
    public sealed class EmptyInfoCollection : IInfoCollection, IEventReporter
    {
        public const int Capacity = 1000;

        /// <summary>
        /// A null Properties value marks an event reported without a dictionary, so that Flush can
        /// call the matching overload.
        /// </summary>
        private readonly Queue<(string Key, IDictionary<string, object>? Properties)> _events = new();

        public void CacheData()
        {
        }

        public void ReportEvent(string eventKey) => Enqueue(eventKey, null);

        public void ReportEvent(string eventKey, IDictionary<string, object> properties) => Enqueue(eventKey, properties);

        /// <summary>
        /// Immediate events are queued like all others and are later replayed through the plain
        /// ReportEvent(key) overload, not through an immediate call.
        /// </summary>
        public void ReportEventImmediately(string eventName) => Enqueue(eventName, null);

        /// <summary>
        /// 反馈不能缓存：没有收集时总是失败
        /// </summary>
        public void FeedBack(string contact, string content, IEnumerable<string> imagePaths, Action<bool> callback) => callback(false);

        /// <summary>
        /// 把存下的事件按上报的顺序交给 <paramref name="collection"/>
        /// </summary>
        public void Flush(IInfoCollection collection)
        {
            lock (_events)
            {
                while (_events.TryDequeue(out var e))
                {
                    if (e.Properties is null)
                    {
                        collection.ReportEvent(e.Key);
                    }
                    else
                    {
                        collection.ReportEvent(e.Key, e.Properties);
                    }
                }
            }
        }

        private void Enqueue(string key, IDictionary<string, object>? properties)
        {
            lock (_events)
            {
                // With 1000 events queued, the new event is discarded and the oldest are kept. A
                // Flush makes room again.
                if (_events.Count < Capacity)
                {
                    _events.Enqueue((key, properties));
                }
            }
        }
    }
}
