/*
 * Static hub that passes LiveReportData to a delegate supplied through Initialize. Each call
 * carries the fixed "LiveLog" business type, a per-category subtype and the server version last
 * set. Until Initialize runs, records are dropped and a note is logged locally for each one. The
 * delegate runs on the calling thread, and any exception it throws is caught and logged.
 */
using System;
using Sytazo.EasiNote.Web;
using Calnelio.Live.Api;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 日志接口
/// </summary>
public static class LiveReporter
{
    // 直播日志上报标识
    private const string LiveLogTag = "LiveLog";

    /// <summary>
    /// 服务器版本
    /// </summary>
    private static int LiveServerVersion { get; set; }

    /// <summary>
    /// 用于上报日志数据的函数，设置这个函数才能正确的将日志上报出去。
    /// </summary>
    private static Action<string, string, long, LiveReportData>? _reportFunc;

    /// <summary>
    /// 更新服务器版本
    /// </summary>
    /// <param name="serverVersion"></param>
    public static void UpdateServerVersion(int serverVersion)
    {
        // Defaults to 0 until set. Only reports made after this call carry the new value.
        LiveServerVersion = serverVersion;
    }

    // 初始化。
    public static void Initialize(Action<string,string,long, LiveReportData> func)
    {
        // A later call replaces the earlier delegate.
        _reportFunc = func;
    }

    /// <summary>
    /// 回放数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportPlaybackLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Playback", logData);
    }

    /// <summary>
    /// 配置数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportConfigLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Config", logData);
    }

    /// <summary>
    /// 设备数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportDeviceLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Device", logData);
    }

    /// <summary>
    /// 交互数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportInteractionLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Interaction", logData);
    }

    /// <summary>
    /// 信息数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportInfoLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Info", logData);
    }

    /// <summary>
    /// 错误数据
    /// </summary>
    /// <param name="logData"></param>
    public static void ReportErrorLog(LiveReportData logData)
    {
        ReportLiveReportDataAsync(LiveLogTag, "Error", logData);
    }

    private static void ReportLiveReportDataAsync(string businessType, string subtype, LiveReportData logData)
    {
        if (logData == null)
        {
            // Null records return silently, without the uninitialized note.
            return;
        }
        try
        {
            _reportFunc?.Invoke(businessType, subtype, LiveServerVersion,logData);
            // Checked after the invoke, so a missing delegate produces only this note and no
            // report.
            if (_reportFunc == null)
            {
                Sytazo.IO.Log.Info("[直播上报] 上报委托未初始化！");
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown, so callers such as the extension methods
            // go on to their local log line.
            Sytazo.IO.Log.Error(ex);
        }
    }
}
