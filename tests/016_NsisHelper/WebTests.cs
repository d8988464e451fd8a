/*
 * Sends uninstall feedback and events through the web services to a local recording server and
 * inspects what arrives. LocalServerFixture is shared by the whole class: it points the services
 * at the server through an environment variable. Its Next method waits up to ten seconds for a
 * recorded request and fails the test if none comes. The last test targets an unreachable address
 * directly and does not use the fixture.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NsisHelper;
using NsisHelper.Feedback_;
using StatisticServer;
using Sytazo.Net.Http;
using Sytazo.Net.WebServices;

namespace Tests.NsisHelper;

/// <summary>
/// Starts the recording server on 127.0.0.1 and points the web services at it, once for these tests.
/// </summary>
public sealed class LocalServerFixture : IDisposable
{
    /// <summary>
    /// The property initializer runs before this constructor body, so Server already exists when
    /// its Address is read.
    /// </summary>
    public LocalServerFixture() => Environment.SetEnvironmentVariable(WebServiceSettings.HostVariable, Server.Address);

    public RecordingServer Server { get; } = new();

    public void Dispose()
    {
        // Undoes the constructor's change to the environment variable, which is visible to the
        // whole process.
        Environment.SetEnvironmentVariable(WebServiceSettings.HostVariable, null);
        Server.Dispose();
    }

    public ReceivedRequest Next()
    {
        Assert.True(Server.Requests.TryTake(out var request, TimeSpan.FromSeconds(10)));
        return request!;
    }
}

public class WebTests(LocalServerFixture fixture) : IClassFixture<LocalServerFixture>
{
    [Theory]
    [InlineData(UninstallType.LessFunctions, "few", "", 1, "5d4727081821402c81f24e3e5dbb90c2")]
    [InlineData(UninstallType.ComplexOperation, "", "qq", 2, "f0075c78ba6f45619d90cd4e58da35f8")]
    [InlineData(UninstallType.ComplexOperation, "hard", "qq", 3, "f0075c78ba6f45619d90cd4e58da35f8")]
    [InlineData(UninstallType.None, "ignored", "qq", 0, null)]
    public void FeedbackRequestSaysWhichFieldsAreFilledAndMapsTheReason(UninstallType type, string reason, string contact, int detailed, string? reasonId)
    {
        var json = JObject.Parse(JsonConvert.SerializeObject(new FeedbackRequest(type, reason, contact)));

        Assert.Equal(detailed, (int)json["detailed"]!);
        Assert.Equal("EasiNote5", (string?)json["systemCode"]);
        var first = json["vos"]!.HasValues ? json["vos"]![0] : null;
        Assert.Equal(reasonId, (string?)first?["reasonId"]);
        Assert.Equal(reasonId == null ? null : reason, (string?)first?["uninstallDesc"]);
        Assert.Equal(reasonId == null ? null : contact, (string?)json["qq"]);
    }

    [Fact]
    public async Task FeedbackIsPostedToTheStatisticService()
    {
        // The recorded body holds the reason text and the contact, and the server's answer is read
        // as code 200 with the message ok.
        var response = await Feedback.Send(UninstallType.LessFunctions, "more pens", "12345");

        var request = fixture.Next();
        Assert.Equal("/stat-service/api/v1/uninstaller/userUninstallReasons", request.Path);
        var body = JObject.Parse(request.Body);
        Assert.Equal("more pens", (string?)body["vos"]![0]!["uninstallDesc"]);
        Assert.Equal("12345", (string?)body["qq"]);
        Assert.True(response.IsSuccessBusiness);
        Assert.Equal(200, response.Code);
        Assert.Equal("ok", response.Message);
    }

    [Fact]
    public void UninstallEventsAreReportedWithTheCommonProperties()
    {
        // The event is posted with its name, the app key and common properties, including a fixed
        // tid and an is_user flag of 0.
        EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallStart);

        var request = fixture.Next();
        Assert.Equal("/stat-service/api/v1/events", request.Path);
        var body = JObject.Parse(request.Body);
        Assert.Equal("Software_Uninstall_Start", (string?)body["event"]);
        Assert.Equal("EasiNote5", (string?)body["appKey"]);
        Assert.Equal("08F4BCA8-1917-4EEB-B94C-5CA2887E49BB", (string?)body["properties"]!["$tid"]);
        Assert.Equal("0", (string?)body["properties"]!["$is_user"]);
    }

    [Fact]
    public async Task AnUnreachableServiceGivesAFailedResponseInsteadOfThrowing()
    {
        // Nothing is expected to listen on port 1 of loopback. PostAsync returns a response with
        // status code 0 and IsSuccessBusiness false instead of throwing.
        var response = await new WebService(new WebServiceSettings { Host = "http://127.0.0.1:1" })
            .PostAsync<FeedbackResponse>(new FeedbackRequest(UninstallType.None, "", ""));

        Assert.Equal(0, (int)response.StatusCode);
        Assert.False(response.IsSuccessBusiness);
    }
}
