/*
 * Tests the live report data factory, the timestamp helper and the static LiveReporter. The class
 * joins a collection named after LiveReporter because Initialize and UpdateServerVersion replace
 * shared static state.
 */
using Calnelio.Live.Api;

namespace Tests.LiveApi;

[Collection(nameof(LiveReporter))]
public class LiveReportTests
{
    [Fact]
    public void FactoryNamesTheStepAfterDirectionAndCaller()
    {
        var fromWeb = LiveReportDataFactory.GetFromWebReportData("class1", new { a = 1 }, "开始直播");
        // The step name is the direction prefix followed by the calling method's name, and the
        // parameter is serialized as compact JSON. The description wraps the given action name in
        // full-width braces inside a fixed sentence.
        Assert.Equal("FromWeb_" + nameof(FactoryNamesTheStepAfterDirectionAndCaller), fromWeb.Step);
        Assert.Equal(("class1", "{\"a\":1}", "客户端从前端接收｛开始直播｝数据"), (fromWeb.ClassId, fromWeb.Parameter, fromWeb.Description));

        // A null class id becomes an empty string and a null parameter stays null. When a member
        // name is passed explicitly, it is used for the step.
        var toWeb = LiveReportDataFactory.GetToWebReportData(null, null, "布局", "NotifyLiveLayoutChanged");
        Assert.Equal(("ToWeb_NotifyLiveLayoutChanged", "", null), (toWeb.Step, toWeb.ClassId, toWeb.Parameter));
    }

    [Fact]
    public void TimeStampsAreUnixMillisecondsOfLocalTime()
    {
        // A local time converts back to its Unix milliseconds, and the overload without arguments
        // lands within a second of now.
        Assert.Equal(1500, LiveTimeHelper.GetTimeStamp(DateTimeOffset.FromUnixTimeMilliseconds(1500).LocalDateTime));
        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Assert.InRange(LiveTimeHelper.GetTimeStamp(), now - 1000, now + 1000);
    }

    [Fact]
    public void ReporterPassesTagSubtypeVersionAndDataAndSwallowsReporterErrors()
    {
        var calls = new List<(string, string, long, LiveReportData)>();
        var data = new LiveReportData();
        LiveReporter.UpdateServerVersion(7);
        LiveReporter.Initialize((tag, subtype, version, d) => calls.Add((tag, subtype, version, d)));
        data.ReportDeviceLog();
        LiveReporter.ReportPlaybackLog(data);
        Assert.Equal([("LiveLog", "Device", 7L, data), ("LiveLog", "Playback", 7L, data)], calls);

        // An exception thrown by the reporter delegate must not escape ReportErrorLog; if it did,
        // the test would fail.
        LiveReporter.Initialize((_, _, _, _) => throw new InvalidOperationException());
        data.ReportErrorLog();
    }
}
