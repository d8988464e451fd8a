/*
 * Receives the live service's IPC notifications, turns each message's payload into a typed object,
 * and passes it on to the owning CalnelioLiveServer through its Raise methods. If a payload comes
 * back null, the message is dropped and nothing is raised. Stitch-stream changes are posted to the
 * WPF UI thread. Network-state and volume-state changes are raised on whatever thread delivered
 * the message.
 */
using System.Collections.Generic;
using System.Windows;
using EasiServer.IPC.WCF;
using EasiServer.IPC.WCF.Message;
using Calnelio.Live.Api;

namespace Calnelio.Live.Server;

/// <summary>
/// 直播服务回调。
/// </summary>
internal class CalnelioLiveCallback
{
    /// <summary>
    /// The server that re-raises each notification. It is set once in the constructor and used by
    /// every handler.
    /// </summary>
    private readonly CalnelioLiveServer _server;

    public CalnelioLiveCallback(CalnelioLiveServer server)
    {
        _server = server;
    }

    [MessageHandler("UpdateLiveState")]
    public void UpdateLiveStateCallback(NotifyMessage notifyMessage)
    {
        // A null result ends handling here, so subscribers never see an empty status.
        var statusInfo = notifyMessage.DeserializeDataSafely<UpdateLiveStatusInfo>();
        if (statusInfo is null)
        {
            return;
        }

        // 通知服务收到了网络状态，由界面层的业务处理。

        _server.RaiseLiveNetworkStatusChanged(statusInfo);
    }

    /// <summary>
    /// 拼流状态发生变化。
    /// </summary>
    [MessageHandler("StitchStreamChanged")]
    public void StitchStreamChangedCallback(NotifyMessage notifyMessage)
    {
        var stitchInfos = notifyMessage.DeserializeDataSafely<IList<StitchInfo>>();
        if (stitchInfos is null)
        {
            return;
        }

        // 需要通知主线程
        Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            _server.RaiseStitchStreamChanged(stitchInfos);
        });
    }

    /// <summary>
    /// 交互用户声音状态变化广播。
    /// </summary>
    [MessageHandler("UpdateInteractionVolumeStatus")]
    public void UpdateInteractionVolumeStatusCallback(NotifyMessage notifyMessage)
    {
        var list = notifyMessage.DeserializeDataSafely<List<InteractionUserVolumeStatus>>();
        if (list is null)
        {
            return;
        }

        // 通知服务收到了声音状态，由界面层的业务处理。
        _server.RaiseInteractionUserVolumeStatusChanged(new()
        {
            UserVolumeStatus = list,
        });
    }
}
