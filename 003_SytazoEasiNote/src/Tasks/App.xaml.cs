/*
 * Sets up process-wide tracing at startup and supplies the listener that handles every trace call.
 * RunAsync first creates the listener, whose constructor registers it as the global listener and
 * resets the trace level to Info. It then applies any trace level, echo switch and debug tags
 * found in the debug configuration. The listener gets each message's level from marker tags,
 * writes the message to the log, can echo it to System.Diagnostics.Trace, and may forward it to
 * the diagnostics or business collectors. Any exception raised while tracing is swallowed unless
 * DebuggingProperties.IsDebug is set, in which case it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using Sytazo.ComponentModel;
using Sytazo.Configurations;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;
using Sytazo.Diagnostics.Trace;
using Sytazo.DotNet.DataCollection.Model;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(
            Categories = StartupCategory.MainWindow | StartupCategory.WindowActivated | StartupCategory.ScreenplayAssistant,
            BeforeTasks = "Foundation", AfterTasks = "ENBasicInfoStartup",
            CriticalLevel = StartupCriticalLevel.PreWindowActivated)]
    public class TracerStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // The listener must be built before the configured level is applied below, because its
            // constructor sets Tracer.TraceLevel to Info and would otherwise overwrite the
            // configured value.
            var tracer = new ENTracer();
            var configuration = context.Configs.Of<DebugConfiguration>();

            // Each setting is applied only when configuration yields a value, so an absent
            // TraceLevel keeps Info and an absent OutputToTrace leaves echoing off.
            if (configuration.TraceLevel is { } traceLevel)
            {
                Tracer.TraceLevel = traceLevel;
            }

            if (configuration.OutputToTrace is { } outputToTrace)
            {
                tracer.OutputToTrace = outputToTrace;
            }

            if (configuration.EnabledDebugTags is { } tags)
            {
                // Copying the tags into a HashSet collapses duplicates, so "A;A;B" becomes the set
                // {A, B}.
                Tracer.EnabledDebugTags = new DebugTags(new HashSet<string>(tags));
            }

            // All the work above is synchronous, so a completed task is returned.
            return CompletedTask;
        }

        /// <summary>
        /// Typed view over string-backed configuration entries, each keyed by its property name.
        /// </summary>
        private class DebugConfiguration : Configuration
        {
            public string[]? EnabledDebugTags
            {
                set
                {
                    // Clearing the tags stores an empty string rather than removing the entry.
                    if (value is null)
                    {
                        SetValue(string.Empty, nameof(EnabledDebugTags));
                    }
                    else
                    {
                        SetValue(string.Join(";", value), nameof(EnabledDebugTags));
                    }
                }
                get
                {
                    // The stored string is split on ';', so "Ink;Save" reads as ["Ink", "Save"],
                    // and a null string reads as null, which makes RunAsync skip the tags.
                    var value = GetString(nameof(EnabledDebugTags));
                    return value?.ToString().Split(';');
                }
            }

            public bool? OutputToTrace
            {
                get => GetBoolean(nameof(OutputToTrace));
                set => SetValue(value, nameof(OutputToTrace));
            }

            public TraceLevel? TraceLevel
            {
                set
                {
                    if (value is null)
                    {
                        SetValue(string.Empty, nameof(TraceLevel));
                    }
                    else
                    {
                        // The enum is stored by name, for example "Warning", which the getter
                        // parses back with Enum.TryParse.
                        var traceLevel = value.ToString()!;
                        SetValue(traceLevel, nameof(TraceLevel));
                    }
                }

                get
                {
                    // A stored empty string or any unparsable text fails TryParse and reads as
                    // null rather than throwing.
                    if (Enum.TryParse(GetString(nameof(TraceLevel)), out TraceLevel traceLevel))
                    {
                        return traceLevel;
                    }

                    return null;
                }
            }
        }

        private class ENTracer : ITracerListener
        {
            /// <summary>
            /// Defaults to false, so nothing is echoed until configuration turns it on.
            /// </summary>
            public bool OutputToTrace { get; set; }

            public string[] NeedReportTagList { get; } = Array.Empty<string>();

            public ENTracer()
            {
                TraceListener.Instance = this;
                Tracer.TraceLevel = TraceLevel.Info;
            }

            #region ITracer 接口实现

            public void Trace(string eventId, string? eventValue = null, params string[] tag)
            {
                try
                {
                    var traceLevel = GetTraceLevel(tag);

                    // With eventId "Save" and eventValue "ok", the message is "Save:ok", because
                    // ConvertTagArrayToString adds an empty prefix; a null eventValue leaves
                    // "Save:".
                    var message = ConvertTagArrayToString(tag) + eventId +":"+ eventValue;
                    WriteToLog(message, traceLevel);
                    WriteToConsole(message);

                    if (CheckNeedReport(tag, traceLevel))
                    {
                        // The null-conditional call skips reporting when no collector exists, and
                        // a null eventValue is sent as an empty string.
                        EN.CollectionEs?.Diagnosis.Report("ENTracerReport", eventId, eventValue ?? string.Empty, tag);
                    }
                }
                catch (Exception)
                {
                    // Tracing failures are hidden from callers in normal runs but surface while
                    // debugging.
                    if (DebuggingProperties.IsDebug)
                    {
                        throw;
                    }
                }
            }

            public void Trace(string eventId, IEnumerable<KeyValuePair<string, string>> eventParams, params string[] tag)
            {
                try
                {
                    // Builds one line for the event id, one "key = value" line per parameter, then
                    // a line listing the tags joined with commas.
                    var sb = new StringBuilder();
                    sb.AppendLine(eventId);

                    foreach (var keyValuePair in eventParams)
                    {
                        var key = keyValuePair.Key;
                        var value = keyValuePair.Value;

                        sb.Append(key);
                        sb.Append(" = ");
                        sb.AppendLine(value);
                    }
                    sb.AppendLine($"标签：{string.Join(",", tag)}");

                    var traceLevel = GetTraceLevel(tag);
                    var log = sb.ToString();
                    WriteToConsole(log);
                    WriteToLog(log, traceLevel);

                    if (CheckNeedReport(tag, traceLevel))
                    {
                        // Unlike the string overload, the whole formatted text, including
                        // parameters and tags, is sent as the event value.
                        EN.CollectionEs?.Diagnosis.Report("ENTracerReport", eventId, log, tag);
                    }
                }
                catch (Exception)
                {
                    if (DebuggingProperties.IsDebug)
                    {
                        throw;
                    }
                }
            }

            public void Trace(Exception exception, string? type = null, params string[] tag)
            {
                try
                {
                    var message = exception.ToString();
                    if (type is not null)
                    {
                        // With type "Load", the message becomes "Load : " followed by the
                        // exception text; the tag prefix added next is empty, which leaves a
                        // leading space.
                        message = $"{type} : {message}";
                    }

                    message = $"{ConvertTagArrayToString(tag)} {message}";
                    var traceLevel = GetTraceLevel(tag);

                    WriteToConsole(message);
                    // Only a Warning level logs through Log.Warn. Error, Info, Debug and every
                    // other level go through Log.Error.
                    if (traceLevel == TraceLevel.Warning)
                    {
                        if (type is not null)
                        {
                            Log.Warn(type, exception);
                        }
                        else
                        {
                            Log.Warn(exception);
                        }
                    }
                    else
                    {
                        if (type is not null)
                        {
                            Log.Error(type, exception);
                        }
                        else
                        {
                            Log.Error(exception);
                        }
                    }

                    // This report is not filtered by CheckNeedReport. DataType2 carries the level
                    // name and DataType3 carries the type, or "Empty" when none was given.
                    EN.CollectionEs.Business.Report(new LogData
                    {
                        DataType1 = "ENTracerReport",
                        DataType2 = traceLevel.ToString(),
                        DataType3 = type ?? "Empty",
                        Exception = exception,
                        Tags = Sytazo.DotNet.DataCollection.Generators.TagGenerator.FromTags(tag)
                    });
                }
                catch (Exception)
                {
                    if (DebuggingProperties.IsDebug)
                    {
                        throw;
                    }
                }
            }
            #endregion

            private bool CheckNeedReport(string[] tag, TraceLevel traceLevel)
            {
                // The null-conditional check makes a null tag array skip this exclusion. The
                // exclusion needs both tags and runs before the level check, so it suppresses
                // reports even at Error level.
                if (tag?.Contains("[TextEditor]") == true && tag.Contains("FixSaveInfoWrongData"))
                {
                    //文字书写后才会写入，埋点产生影响
                    return false;
                }

                // Any level whose enum value is at or below Warning is reported without looking at
                // NeedReportTagList.
                if (traceLevel <= TraceLevel.Warning)
                {
                    return true;
                }

                // Otherwise a message is reported only if at least one of its tags appears in
                // NeedReportTagList.
                if (tag is not null && NeedReportTagList.Length != 0 && tag.Any(temp => NeedReportTagList.Contains(temp)))
                {
                    return true;
                }
                return false;
            }

            private static string ConvertTagArrayToString(string[] tag)
            {
                return string.Empty;
            }

            void INotifyTracer.Changing(ITracer newTracer)
            {
                // This notice is only visible when OutputToTrace is enabled.
                WriteToConsole($"默认的追踪被替换，新的追踪是 {newTracer.GetType().FullName} 类");
            }

            /// <summary>
            /// Markers are checked in the fixed order Error, Warning, Info, Debug, whatever their
            /// order in the array. For example, ["[Debug]", "[Warning]"] yields Warning, and a null
            /// array or one with no marker yields Info.
            /// </summary>
            private static TraceLevel GetTraceLevel(string[] tag)
            {
                if (tag is null)
                {
                    return TraceLevel.Info;
                }

                if (tag.Contains("[Error]"))
                {
                    return TraceLevel.Error;
                }

                if (tag.Contains("[Warning]"))
                {
                    return TraceLevel.Warning;
                }

                if (tag.Contains("[Info]"))
                {
                    return TraceLevel.Info;
                }

                if (tag.Contains("[Debug]"))
                {
                    return TraceLevel.Debug;
                }

                return TraceLevel.Info;
            }

            private void WriteToConsole(string message)
            {
                if (OutputToTrace)
                {
                    System.Diagnostics.Trace.WriteLine(message);
                }
            }

            private static void WriteToLog(string message, TraceLevel traceLevel)
            {
                // Debug messages are logged at Info, Off discards the message, and any other value
                // is logged as an error.
                switch (traceLevel)
                {
                    case TraceLevel.Error:
                        {
                            Log.Error(message);
                            break;
                        }

                    case TraceLevel.Warning:
                        {
                            Log.Warn(message);
                            break;
                        }

                    case TraceLevel.Info:
                        {
                            Log.Info(message);
                            break;
                        }

                    case TraceLevel.Debug:
                        {
                            Log.Info(message);
                            break;
                        }
                    case TraceLevel.Off:
                        {
                            break;
                        }
                    default:
                        {
                            Log.Error(message);
                            break;
                        }
                }
            }
        }
    }
}
