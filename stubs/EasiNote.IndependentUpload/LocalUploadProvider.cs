// Stand-in for the independent upload service, which uploads to cloud storage that cannot be had
// here: it "uploads" each group by copying its files into a folder of this machine.
using System.Collections.Concurrent;

namespace EasiNote.IndependentUpload;

/// <summary>
/// 把文件上传到本机的一个文件夹（每个分组一个子文件夹）
/// </summary>
public class LocalUploadProvider : IUploadProvider
{
    private readonly ConcurrentDictionary<string, double> _progress = new();

    public LocalUploadProvider(string storageFolder)
    {
        StorageFolder = storageFolder;
    }

    public string StorageFolder { get; }

    public async Task<UploadResult> UploadAsync(string groupKey, IReadOnlyList<FileUploadData> files)
    {
        var folder = Directory.CreateDirectory(Path.Combine(StorageFolder, groupKey)).FullName;
        _progress[groupKey] = 0;
        for (var i = 0; i < files.Count; i++)
        {
            try
            {
                await using var input = File.OpenRead(files[i].FilePath);
                await using var output = File.Create(Path.Combine(folder, Path.GetFileName(files[i].FilePath)));
                await input.CopyToAsync(output);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                _progress[groupKey] = -1;
                return new UploadResult { ErrorCode = 1, Message = e.Message };
            }

            // A cancelled group stays cancelled.
            if (_progress.TryGetValue(groupKey, out var progress) && progress < 0)
            {
                return new UploadResult { ErrorCode = 2, Message = "The upload was cancelled." };
            }

            _progress[groupKey] = 100.0 * (i + 1) / files.Count;
        }

        return new UploadResult { Success = true };
    }

    public Task<UploadResult<double>> GetProgressAsync(string groupKey) => Task.FromResult(_progress.TryGetValue(groupKey, out var progress)
        ? new UploadResult<double> { Success = true, Data = progress }
        : new UploadResult<double> { ErrorCode = 3, Message = $"No upload {groupKey}.", Data = -1 });

    public Task<UploadResult> CancelAsync(string groupKey)
    {
        _progress[groupKey] = -1;
        return Task.FromResult(new UploadResult { Success = true });
    }
}
