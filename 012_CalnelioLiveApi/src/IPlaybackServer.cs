using EasiNote.IndependentUpload.Business;

namespace Calnelio.Live.Api;

/// <summary>
/// 回放服务
/// </summary>
public interface IPlaybackServer
{
    /// <summary>
    /// 获取回放文件缓存目录
    /// </summary>
    string GetTempPlaybackPath();

    /// <summary>
    /// 记录成功停止推流的时间点
    /// null表示没有数据可以记录
    /// </summary>
    long? SuccessStopRecordTimeStamp { get; set; }

    /// <summary>
    /// 获取最后直播的推流时间点数据
    /// </summary>
    /// <returns></returns>

    Task<LiveTaskResult<StopLiveData>> GetPlaybackTimeDataAsync();

    /// <summary>
    /// 开始上传回放文件
    /// </summary>
    /// <param name="playbackArgs"></param>
    /// <returns></returns>
    Task<LiveTaskResult<LivePlaybackTotalTime>> StartUploadPlaybackAsync(LivePlaybackArgsData playbackArgs);

    /// <summary>
    /// 取消上传回放文件
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult> CancelUploadPlaybackAsync();

    /// <summary>
    /// 获取上传的进度
    /// </summary>
    /// <returns></returns>
    Task<LiveTaskResult<LivePlaybackUploadProgress>> GetUploadProgressAsync();
}
