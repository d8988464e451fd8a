/*
 * Builds LiveReportData records describing traffic between the web page and the client. Each
 * record gets the class id, empty when null, and the current Unix-millisecond time. The arguments
 * are stored as JSON, or null when there are none. Step is built from the calling member's name
 * through CallerMemberName.
 */
using System;
using System.Runtime.CompilerServices;
using Sytazo.EasiNote.Web;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 网页与客户端交互的日志。
/// 统一格式：
/// 来自网页：客户端从前端接收{n}数据
/// 发送网页：客户端向前端发送{n}数据
/// </summary>
public static class LiveReportDataFactory
{
    /// <summary>
    /// 日志数据的传递方向
    /// </summary>
    private enum LiveReportDataType
    {
        /// <summary>
        /// FromWeb selects the receive wording in CreateLiveReportData; ToWeb selects the send
        /// wording.
        /// </summary>
        FromWeb,

        ToWeb
    }

    /// <summary>
    /// For example, "设备" becomes "客户端从前端接收｛设备｝数据". The braces are full-width characters and are
    /// part of the text.
    /// </summary>
    private static string FromWebDescription(string description) => $"客户端从前端接收｛{description}｝数据";


    private static string ToWebDescription(string description) => $"客户端向前端发送｛{description}｝数据";


    /// <summary>
    /// Shared by both public builders. Only Description depends on the direction, and Step is left
    /// for the caller to set.
    /// </summary>
    private static LiveReportData CreateLiveReportData(string? classId, LiveReportDataType dataType, object? args, string description)
    {
        LiveReportData reportData;
        reportData = new LiveReportData
        {
            ClassId = classId ?? String.Empty,
            Timestamp = LiveTimeHelper.GetTimeStamp(),
            Parameter = args == null ? null : JsonConvert.SerializeObject(args),
            Description = dataType == LiveReportDataType.FromWeb ? FromWebDescription(description) : ToWebDescription(description)
        };
        return reportData;
    }

    /// <summary>
    /// 创建来自web的日志数据
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="args"></param>
    /// <param name="description"></param>
    /// <param name="methodName"></param>
    /// <returns></returns>
    public static LiveReportData GetFromWebReportData(string? classId, object? args, string description, [CallerMemberName] string? methodName = null)
    {
        var ret = CreateLiveReportData(classId, LiveReportDataType.FromWeb, args, description);
        // Called from a member named StartLiveAsync without an explicit methodName, Step becomes
        // "FromWeb_StartLiveAsync". When null is passed explicitly, Step is just "FromWeb_".
        ret.Step = "FromWeb_" + methodName;
        return ret;
    }

    /// <summary>
    /// 创建发往web的日志数据
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="args"></param>
    /// <param name="description"></param>
    /// <param name="methodName"></param>
    /// <returns></returns>
    public static LiveReportData GetToWebReportData(string? classId, object? args, string description, [CallerMemberName] string? methodName = null)
    {
        var ret = CreateLiveReportData(classId, LiveReportDataType.ToWeb, args, description);
        // Same as above with the "ToWeb_" prefix, so both directions can be told apart by Step
        // alone.
        ret.Step = "ToWeb_" + methodName;
        return ret;
    }

    /// <summary>
    /// 创建日志数据。
    /// 这种业务只有一个参数，所以使用这种。
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="args">参数</param>
    /// <param name="description">描述</param>
    /// <param name="methodName">步骤名称，一般使用当前类的名称.[CallerMemberName] </param>
    /// <returns></returns>
    public static LiveReportData GetClientReportData(string? classId, object? args, string description, [CallerMemberName] string? methodName = null) =>
        new LiveReportData
        {
            ClassId = classId ?? String.Empty,
            Timestamp = LiveTimeHelper.GetTimeStamp(),
            Parameter = args == null ? null : JsonConvert.SerializeObject(args),
            Description = description,
            Step = "FromWeb_" + methodName
        };
}
