// Stand-in for the data-collection service (error, diagnosis, performance and UI-freeze reports), which cannot be
// had here: each report is written to the program's log and sent nowhere.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote.EsReporter;
using Sytazo.IO;

namespace Sytazo.EasiNote.Account.Utils.DataCollection
{
    /// <summary>
    /// 数据上报：写到日志
    /// </summary>
    public sealed class EsDataCollection : IEsDataCollection, IBusinessErrorReporter, IDiagnosisReporter, IUnhandledReporter,
        IPerformanceReporter, IUIFreezingReporter
    {
        public IBusinessErrorReporter Business => this;

        public IDiagnosisReporter Diagnosis => this;

        public IUnhandledReporter UnhandledReporter => this;

        public IPerformanceReporter Performance => this;

        public IUIFreezingReporter UIFreezing => this;

        public void Report(string source, string businessName, string code, ErrorLevel level, string message, Exception exception, IDictionary<string, string>? data) =>
            Log.Warn($"[Es] {level} {source}.{businessName} {code} {message}", exception);

        public void Report(string source, string businessName, string code, ErrorLevel level, string message, StackTrace stackTrace, IDictionary<string, string>? data) =>
            Log.Warn($"[Es] {level} {source}.{businessName} {code} {message}{Environment.NewLine}{stackTrace}");

        public void Report(string source, string businessName, Exception exception, string message, ErrorLevel level) =>
            Log.Warn($"[Es] {level} {source}.{businessName} {message}", exception);

        public void Report(string category, string categoryEvent, string defaultPid, ErrorLevel level, string value = "", IDictionary<string, string>? extraInfo = null) =>
            Log.Info($"[Es] {level} {category}.{categoryEvent} {value} {string.Join(";", extraInfo ?? new Dictionary<string, string>())}");

        public void Report(LogData data) => Log.Info($"[Es] {Describe(data)}");

        public void Report(string category, string eventId, string value, string[] tags) =>
            Log.Info($"[Es] {category}.{eventId} {value} [{string.Join(",", tags)}]");

        public void ReportAsyncVoidException(Exception exception, string methodName) => Log.Error($"[Es] {methodName}", exception);

        public void Report(PerformanceRecordCategory category, LogData data) => Log.Info($"[Es] {category} {Describe(data)}");

        private static string Describe(LogData data) =>
            $"{data.DataType1}/{data.DataType2}/{data.DataType3} {data.NumberValue} {data.DoubleValue1} {data.LongValue1} {data.Message}";
    }
}
