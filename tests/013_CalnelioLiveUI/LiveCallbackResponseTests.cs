/*
 * Checks that LiveBrowserCallbackHelper.ToResponse serializes both a LiveTaskResult and a
 * ReturnValue into one JSON shape for the page: errorCode, businessCode, isSuccessful, message and
 * data. Null input gives null. The refused result's code arrives as its numeric value, 30, and a
 * ReturnValue with no message gives an empty one.
 */
using Calnelio.Live.Api;
using Calnelio.Live.UI;
using Newtonsoft.Json.Linq;
using Sytazo.EasiNote.Web;

namespace Tests.LiveUI;

public class LiveCallbackResponseTests
{
    [Fact]
    public void TaskResultsAndReturnValuesReachThePageInOneShape()
    {
        var refused = JObject.Parse(LiveBrowserCallbackHelper.ToResponse(
            new LiveTaskResult<DeviceCollection>(LiveTaskResultCode.NotSupportedDeviceType, "camera") { BusinessCode = 7 })!);
        var value = JObject.Parse(LiveBrowserCallbackHelper.ToResponse(new ReturnValue<string> { Data = "done" })!);

        Assert.Equal(30, (int)refused["errorCode"]!);
        Assert.Equal(7, (int)refused["businessCode"]!);
        Assert.False((bool)refused["isSuccessful"]!);
        Assert.Equal("camera", (string)refused["message"]!);
        Assert.True((bool)value["isSuccessful"]!);
        Assert.Equal("", (string)value["message"]!);
        Assert.Equal("done", (string)value["data"]!);
        Assert.Null(LiveBrowserCallbackHelper.ToResponse(null));
    }
}
