using EasiNote.DocumentConversion;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播服务接口
/// </summary>
public interface ILiveService : IDisposable
{
    /// <summary>
    /// 文档转换服务
    /// </summary>
    IConversionManager ConversionManager { get; }
    /// <summary>
    /// 直播服务
    /// </summary>
    ICalnelioLiveServer CalnelioLiveServer { get; }

    /// <summary>
    /// 回放服务
    /// </summary>
    IPlaybackServer PlaybackServer { get; }

    /// <summary>
    /// 设备服务
    /// </summary>
    IDeviceServer DeviceServer { get; }
}
