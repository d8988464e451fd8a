/*
 * Extension methods that send a LiveReportData record in two places. Each first passes it to the
 * matching LiveReporter category, then writes it to the local log as JSON.
 */
using System;
using System.Runtime.CompilerServices;
using Sytazo.EasiNote.Web;
using Newtonsoft.Json;
using Log = Sytazo.IO.Log;

namespace Calnelio.Live.Api;

public static class LiveReportDataExtension
{
    public static void DebuggerLog(Func<LiveReportData> getData)
    {
    }

    public static void ReportInfoLog(this LiveReportData reportData)
    {
        LiveReporter.ReportInfoLog(reportData);
        // The local line is still written when LiveReporter has no delegate, because the reporter
        // only logs a note and returns.
        Log.Info(JsonConvert.SerializeObject(reportData));
    }

    public static void ReportErrorLog(this LiveReportData reportData)
    {
        LiveReporter.ReportErrorLog(reportData);
        // The error category is also written locally at Info level; only the reporter subtype
        // differs.
        Log.Info(JsonConvert.SerializeObject(reportData));
    }

    public static void ReportConfigLog(this LiveReportData reportData)
    {
        LiveReporter.ReportConfigLog(reportData);
        Log.Info(JsonConvert.SerializeObject(reportData));
    }

    public static void ReportDeviceLog(this LiveReportData reportData)
    {
        LiveReporter.ReportDeviceLog(reportData);
        Log.Info(JsonConvert.SerializeObject(reportData));
    }

    public static void ReportPlaybackLog(this LiveReportData reportData)
    {
        LiveReporter.ReportPlaybackLog(reportData);
        Log.Info(JsonConvert.SerializeObject(reportData));
    }

    public static void ReportInteractionLog(this LiveReportData reportData)
    {
        LiveReporter.ReportInteractionLog(reportData);
        Log.Info(JsonConvert.SerializeObject(reportData));
    }
}
