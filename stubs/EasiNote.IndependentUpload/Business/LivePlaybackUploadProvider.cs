// Stand-in for the business layer of the independent upload client library: one upload group of a
// business (here the live playback), run through an IUploadProvider.
namespace EasiNote.IndependentUpload.Business;

/// <summary>
/// 一次业务上传：同一分组的上传、进度与取消
/// </summary>
public abstract class BusinessUploadProvider
{
    private readonly IUploadProvider _uploadProvider;

    protected BusinessUploadProvider(IUploadProvider uploadProvider, string groupKey)
    {
        _uploadProvider = uploadProvider;
        GroupKey = groupKey;
    }

    public string GroupKey { get; }

    public Task<UploadResult> RequestUploadAsync(PlaybackUploadWebService webService, List<FileUploadData> files) =>
        _uploadProvider.UploadAsync(GroupKey, files);

    public Task<UploadResult<double>> RequestUploadProgressAsync() => _uploadProvider.GetProgressAsync(GroupKey);

    public Task<UploadResult> CancelUploadAsync() => _uploadProvider.CancelAsync(GroupKey);
}

/// <summary>
/// 直播回放的上传
/// </summary>
public class LivePlaybackUploadProvider : BusinessUploadProvider
{
    public LivePlaybackUploadProvider(IUploadProvider uploadProvider, string groupKey, LivePlaybackArgsData args)
        : base(uploadProvider, groupKey)
    {
        Args = args;
    }

    public LivePlaybackArgsData Args { get; }
}
