using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sytazo.DotNet.DataCollection.Model;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 错误与性能数据的收集，实现在启动时设置到 <see cref="EN.CollectionEs"/>
    /// </summary>
    public interface IEsDataCollection
    {
        /// <summary>
        /// 业务错误的上报
        /// </summary>
        IBusinessErrorReporter Business { get; }

        /// <summary>
        /// 诊断日志的上报
        /// </summary>
        IDiagnosisReporter Diagnosis { get; }

        /// <summary>
        /// 未处理异常的上报
        /// </summary>
        IUnhandledReporter UnhandledReporter { get; }

        /// <summary>
        /// 性能数据的上报
        /// </summary>
        EsReporter.IPerformanceReporter Performance { get; }

        /// <summary>
        /// 界面卡顿的上报
        /// </summary>
        EsReporter.IUIFreezingReporter UIFreezing { get; }
    }

    /// <summary>
    /// 上报未处理的异常
    /// </summary>
    public interface IUnhandledReporter
    {
        /// <summary>
        /// async void 方法 <paramref name="methodName"/> 中抛出的异常
        /// </summary>
        void ReportAsyncVoidException(Exception exception, string methodName);
    }

    /// <summary>
    /// 上报业务错误：来源（类名）、业务名、错误码或说明、级别与异常或调用栈
    /// </summary>
    public interface IBusinessErrorReporter
    {
        void Report(string source, string businessName, string code, ErrorLevel level, string message, Exception exception, IDictionary<string, string>? data);

        void Report(string source, string businessName, string code, ErrorLevel level, string message, StackTrace stackTrace, IDictionary<string, string>? data);

        void Report(string source, string businessName, Exception exception, string message, ErrorLevel level);

        /// <summary>
        /// 一个业务事件：分类、事件、级别、值与附加信息
        /// </summary>
        void Report(string category, string categoryEvent, string defaultPid, ErrorLevel level, string value = "", IDictionary<string, string>? extraInfo = null);

        void Report(LogData data);
    }

    /// <summary>
    /// 上报一条诊断日志
    /// </summary>
    public interface IDiagnosisReporter
    {
        void Report(LogData data);

        /// <summary>
        /// 一条追踪：分类、事件、值与标签
        /// </summary>
        void Report(string category, string eventId, string value, string[] tags);
    }
}
