// Stand-in for the live-streaming helper process "CalnelioLiveServer" (a media engine with camera,
// microphone and streaming, which cannot be had here). It serves the duplex pipe
// "lizhiliveserver_duplex_v2": every request gets a successful reply of the shape the client reads,
// built from what the client sent before (live info, interaction users, device settings). Starting
// live sends the network state, changing the interaction users sends the new stitch layout and the
// users' volumes: the three notifications of the client. The notification
// "NotifyLiveProgressExit" ends the process. It captures, encodes and streams nothing.
using System.Collections.Concurrent;
using System.IO.Pipes;
using Calnelio.Live.Api;
using EasiServer.IPC.WCF.Duplex.Pipe;
using EasiServer.IPC.WCF.Message;
using Newtonsoft.Json;

const string Address = "lizhiliveserver_duplex_v2";
var exit = new TaskCompletionSource();
var users = new List<string>();
var volumes = new ConcurrentDictionary<string, double>();
string? userId = null;

_ = AcceptAsync();
Console.WriteLine($"CalnelioLiveServer stand-in serves the pipe {Address}.");
await exit.Task;
return 0;

async Task AcceptAsync()
{
    while (true)
    {
        var pipe = new NamedPipeServerStream(Address, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
            PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        await pipe.WaitForConnectionAsync();
        _ = Task.Run(() => ServeAsync(pipe));
    }
}

async Task ServeAsync(NamedPipeServerStream pipe)
{
    using (pipe)
    using (var reader = PipeEnvelope.CreateReader(pipe))
    {
        try
        {
            while (await PipeEnvelope.ReadAsync(reader) is { } envelope)
            {
                if (envelope.Notify?.Id == "NotifyLiveProgressExit")
                {
                    exit.TrySetResult();
                }
                else if (envelope.Request is { } request)
                {
                    Answer(pipe, envelope.Call, request);
                }
            }
        }
        catch (IOException)
        {
            // The client went away; others may still be connected.
        }
    }
}

void Answer(Stream pipe, long call, RequestMessage request)
{
    object? data = null;
    lock (users)
    {
        switch (request.Id)
        {
            case "SetLiveInfoAsync":
                userId = request.DeserializeData<LiveInfo>()?.UserId;
                break;
            case "UpdateInteractionUsersAsync":
                var changed = request.DeserializeData<InteractionUserChangedInfo>();
                users.RemoveAll(x => changed?.LeftUsers?.Contains(x) == true);
                users.AddRange(changed?.JoinedUsers?.Except(users).ToList() ?? new List<string>());
                break;
            case "GetDeviceListAsync":
                // No camera, microphone or loudspeaker is attached to the stand-in.
                data = new DeviceCollection { DeviceInfos = new() };
                break;
            case "SetDeviceSettingAsync":
                var setting = request.DeserializeData<SetDeviceSettingArgument>();
                if (setting?.Id is { } id && setting.Volume is { } volume)
                {
                    volumes[id] = volume.Value;
                }

                break;
            case "GetDeviceSettingAsync":
                var device = request.DeserializeData<GeneralDeviceArgument>();
                data = new LiveDeviceSettingInfo { Volume = volumes.GetValueOrDefault(device?.Id ?? string.Empty) };
                break;
            case "ResizeInteractionWindowAsync":
            case "ResetInteractionWindowAsync":
                data = Stitches();
                break;
        }
    }

    var response = new ResponseMessage(request)
    {
        IsBusinessResponse = true,
        Result = new ResponseResult { Success = true, Data = data is null ? null : JsonConvert.SerializeObject(data) },
    };
    lock (pipe)
    {
        new PipeEnvelope { Call = call, Response = response }.WriteTo(pipe);
        if (request.Id == "StartLiveAsync")
        {
            // The stand-in measures no network: quality 0 is "unknown".
            Notify(pipe, "UpdateLiveState", new UpdateLiveStatusInfo { LiveNetworkStatus = new LiveNetworkStatus { Uid = userId! } });
        }
        else if (request.Id == "UpdateInteractionUsersAsync")
        {
            Notify(pipe, "StitchStreamChanged", Stitches());
            Notify(pipe, "UpdateInteractionVolumeStatus", Stitches().Select(x => new InteractionUserVolumeStatus { Uid = x.Uid }).ToList());
        }
    }
}

List<StitchInfo> Stitches()
{
    lock (users)
    {
        return users.Select((uid, index) => new StitchInfo { Uid = uid, Index = index }).ToList();
    }
}

static void Notify(Stream pipe, string id, object data) =>
    new PipeEnvelope { Notify = new NotifyMessage(data) { Id = id, Source = "CalnelioLiveServer" } }.WriteTo(pipe);
