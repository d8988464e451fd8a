// Stand-in for the client library of the independent upload service: the data of an upload, its
// results, and the provider contract that the business upload providers talk through.
using Sytazo.Net.Http;

namespace EasiNote.IndependentUpload;

/// <summary>
/// 上传服务：按分组上传文件，查询进度，取消
/// </summary>
public interface IUploadProvider
{
    Task<UploadResult> UploadAsync(string groupKey, IReadOnlyList<FileUploadData> files);

    /// <summary>
    /// 分组的上传进度（0~100），失败时为负数
    /// </summary>
    Task<UploadResult<double>> GetProgressAsync(string groupKey);

    Task<UploadResult> CancelAsync(string groupKey);
}

/// <summary>
/// 要上传的文件及随文件提交的表单字段
/// </summary>
public class FileUploadData
{
    public FileUploadData(string filePath, IList<FieldEntry> fields)
    {
        FilePath = filePath;
        Fields = fields;
    }

    public string FilePath { get; }

    public IList<FieldEntry> Fields { get; }
}

public class UploadResult
{
    public bool Success { get; set; }

    public int ErrorCode { get; set; }

    public string? Message { get; set; }
}

public class UploadResult<T> : UploadResult
{
    public T Data { get; set; } = default!;
}

/// <summary>
/// 回放上传用到的网页接口；本地的上传服务替身不需要它
/// </summary>
public class PlaybackUploadWebService
{
}

/// <summary>
/// 上传服务进程
/// </summary>
public static class UploadServiceProcessHelper
{
    /// <summary>
    /// 结束上传服务进程，下次上传时重新启动。替身在本进程内上传，没有要结束的进程
    /// </summary>
    public static bool TryKillService() => false;
}
