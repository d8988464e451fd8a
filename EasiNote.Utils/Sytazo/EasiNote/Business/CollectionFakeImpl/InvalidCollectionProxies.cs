/*
 * Implements the event and error reporting interfaces with empty methods, so callers can use them
 * unconditionally and nothing is sent. The info proxy answers only feedback, always with failure.
 * The error proxy returns itself for each of its five reporter facets, so every call lands in one
 * of its own empty overloads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote.EsReporter;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.EasiNote.Business.CollectionFakeImpl
{
    /// <summary>
    /// 不支持埋点上报的版本所用的收集：丢弃所有事件，反馈总是失败
    /// </summary>
    public sealed class InvalidInfoCollectionProxy : IInfoCollection, IEventReporter
    {
        public void CacheData()
        {
        }

        public void ReportEvent(string eventKey)
        {
        }

        public void ReportEvent(string eventKey, IDictionary<string, object> properties)
        {
        }

        /// <summary>
        /// The callback runs at once, on the caller's thread, with false, before FeedBack returns.
        /// A null callback throws NullReferenceException.
        /// </summary>
        public void FeedBack(string contact, string content, IEnumerable<string> imagePaths, Action<bool> callback) => callback(false);

        public void ReportEventImmediately(string eventName)
        {
        }
    }

    /// <summary>
    /// 不支持数据上报的版本所用的收集：丢弃所有上报
    /// </summary>
    public sealed class InvalidEsCollectionProxy : IEsDataCollection, IBusinessErrorReporter, IDiagnosisReporter, IUnhandledReporter,
        IPerformanceReporter, IUIFreezingReporter
    {
        /// <summary>
        /// Because each facet returns this, a call such as proxy.Business.Report(...) reaches an
        /// empty overload of this same object.
        /// </summary>
        public IBusinessErrorReporter Business => this;

        public IDiagnosisReporter Diagnosis => this;

        public IUnhandledReporter UnhandledReporter => this;

        public IPerformanceReporter Performance => this;

        public IUIFreezingReporter UIFreezing => this;

        /// <summary>
        /// The overloads differ only in the parameters each facet interface asks for. All of them
        /// ignore their arguments, including null ones.
        /// </summary>
        public void Report(string source, string businessName, string code, ErrorLevel level, string message, Exception exception, IDictionary<string, string>? data)
        {
        }

        public void Report(string source, string businessName, string code, ErrorLevel level, string message, StackTrace stackTrace, IDictionary<string, string>? data)
        {
        }

        public void Report(string source, string businessName, Exception exception, string message, ErrorLevel level)
        {
        }

        public void Report(string category, string categoryEvent, string defaultPid, ErrorLevel level, string value = "", IDictionary<string, string>? extraInfo = null)
        {
        }

        public void Report(LogData data)
        {
        }

        public void Report(string category, string eventId, string value, string[] tags)
        {
        }

        public void ReportAsyncVoidException(Exception exception, string methodName)
        {
        }

        public void Report(PerformanceRecordCategory category, LogData data)
        {
        }
    }
}
