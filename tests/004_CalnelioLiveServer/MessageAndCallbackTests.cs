/*
 * Checks two conversions that need no helper process: how a ResponseMessage becomes a
 * LiveTaskResult, and how ServerBase turns callback arguments into the MethodArgs string.
 */
using Calnelio.Live.Api;
using Calnelio.Live.Server;
using EasiServer.IPC.WCF.Message;
using Sytazo.EasiNote.Web;

namespace Tests.LiveServer;

public class MessageAndCallbackTests
{
    [Fact]
    public void AFailedReplyIsABusinessFailureOnlyWhenTheHelperGaveIt()
    {
        // Both replies answer the same request, and only IsBusinessResponse decides whether a
        // failure counts as a business failure or a request failure.
        var request = new RequestMessage { Id = "StartLiveAsync", Sequence = 7 };
        var business = new ResponseMessage(request) { IsBusinessResponse = true, Result = new ResponseResult { ErrorCode = 12, Message = "no camera" } };
        var transport = new ResponseMessage(request) { Result = new ResponseResult { ErrorCode = -1, Message = "pipe closed" } };

        // The generic overload takes the business reply and the plain one takes the transport
        // reply. On failure the business data stays null while the code and message are carried
        // over.
        var businessResult = business.ToLiveTaskResult<DeviceCollection>();
        var transportResult = transport.ToLiveTaskResult();

        Assert.Equal(LiveTaskResultCode.BusinessFailed, businessResult.ResultCode);
        Assert.Equal(12, businessResult.BusinessCode);
        Assert.Equal("no camera", businessResult.Message);
        Assert.Null(businessResult.BusinessData);
        Assert.Equal(LiveTaskResultCode.RequestFailed, transportResult.ResultCode);
        Assert.False(transportResult.IsSuccessful);
    }

    private sealed class Probe : ServerBase
    {
    }

    [Fact]
    public void TheCallbackPassesAStringAsItIsAndSerialisesAnythingElse()
    {
        var probe = new Probe();
        var calls = new List<BrowserJsMethodCallbackEventArgs>();
        probe.BrowserJsMethodCallback += (_, e) => calls.Add(e);

        // A string passes through unchanged, an object is serialised with camelCase property
        // names, and null stays null.
        probe.RaiseBrowserJsMethodCallbackEvent("A", "{\"x\":1}");
        probe.RaiseBrowserJsMethodCallbackEvent("B", new StitchInfo { Uid = "u", Index = 2 });
        probe.RaiseBrowserJsMethodCallbackEvent("C", null);

        Assert.Equal(["{\"x\":1}", "{\"uid\":\"u\",\"index\":2}", null], calls.Select(x => x.MethodArgs));
        Assert.Equal(["A", "B", "C"], calls.Select(x => x.MethodName));
    }
}
