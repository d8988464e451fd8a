/*
 * Tracing takes three shapes: an event id with an optional value, an event id with key-value
 * parameters, or an exception with an optional type, each followed by any number of tags.
 * ITracerListener adds the Changing callback that TraceListener calls when it swaps listeners.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Diagnostics.Trace
{
    /// <summary>
    /// 记录程序中发生的事件与异常，以标签说明其来源与级别
    /// </summary>
    public interface ITracer
    {
        void Trace(string eventId, string? eventValue = null, params string[] tag);

        void Trace(string eventId, IEnumerable<KeyValuePair<string, string>> eventParams, params string[] tag);

        void Trace(Exception exception, string? type = null, params string[] tag);
    }

    /// <summary>
    /// 在 <see cref="TraceListener.Instance"/> 被替换时得到通知
    /// </summary>
    public interface INotifyTracer
    {
        void Changing(ITracer newTracer);
    }

    /// <summary>
    /// 接收程序的全部追踪
    /// </summary>
    public interface ITracerListener : ITracer, INotifyTracer
    {
    }
}
