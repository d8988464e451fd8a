/*
 * Tests PlaybackServer against temporary folders. It covers where the merged file goes, how the
 * playback end time is chosen, and the upload path that merges the folder's .aac segments into
 * Merge/merged.aac before uploading. FailingOnce fails the first upload, accepts every later one
 * and records each call, so a retry can be traced through the group key and file it received.
 */
using Calnelio.Live.Api;
using Calnelio.Live.Server;
using EasiNote.IndependentUpload;
using EasiNote.IndependentUpload.Business;

namespace Tests.LiveServer;

[Collection(nameof(LiveReporter))]
public class PlaybackServerTests
{
    /// <summary>
    /// Each test gets its own folder with a new GUID name, so runs do not share files.
    /// </summary>
    private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "playback-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// The upload provider defaults to null for tests that never upload.
    /// </summary>
    private static PlaybackServer NewServer(string folder, IUploadProvider? uploadProvider = null) =>
        new(uploadProvider!, new PlaybackUploadWebService(), Guid.NewGuid().ToString("N"), folder);

    [Fact]
    public void MergedFilesGoToTheMergeSubfolder()
    {
        var folder = NewFolder();

        // Returns Merge/merged plus the extension and creates the Merge folder on the way.
        var path = NewServer(folder).GetPlaybackFilePath(folder, ".mp3");

        Assert.Equal(Path.Combine(folder, "Merge", "merged.mp3"), path);
        Assert.True(Directory.Exists(Path.Combine(folder, "Merge")));
    }

    [Fact]
    public async Task SegmentsWithoutLengthEndAtTheRecordedStop()
    {
        var folder = NewFolder();
        var segment = Path.Combine(folder, "1700000000000.aac");
        await File.WriteAllBytesAsync(segment, [0xFF, 0xF1]);
        File.SetLastWriteTime(segment, File.GetCreationTime(segment));
        var server = NewServer(folder);

        // Without a recorded stop, the end time comes from the segment's last write time. Once
        // SuccessStopRecordTimeStamp is set, that value is returned instead.
        var withoutStop = await server.GetPlaybackEndTimeAsync(folder);
        server.SuccessStopRecordTimeStamp = 1_700_000_123_456;
        var withStop = await server.GetPlaybackEndTimeAsync(folder);

        Assert.Equal(LiveTimeHelper.GetTimeStamp(File.GetLastWriteTime(segment)), withoutStop);
        Assert.Equal(1_700_000_123_456, withStop);
    }

    private sealed class FailingOnce : IUploadProvider
    {
        public List<(string GroupKey, FileUploadData File)> Uploads { get; } = new();

        public Task<UploadResult> UploadAsync(string groupKey, IReadOnlyList<FileUploadData> files)
        {
            Uploads.Add((groupKey, files.Single()));
            // The first call returns error 500, and every later call succeeds.
            return Task.FromResult(Uploads.Count == 1 ? new UploadResult { ErrorCode = 500, Message = "busy" } : new UploadResult { Success = true });
        }

        /// <summary>
        /// Progress always reports 100.
        /// </summary>
        public Task<UploadResult<double>> GetProgressAsync(string groupKey) => Task.FromResult(new UploadResult<double> { Success = true, Data = 100 });

        public Task<UploadResult> CancelAsync(string groupKey) => throw new NotSupportedException();
    }

    [Fact]
    public async Task AFailedUploadIsRetriedUnderANewGroupWithTheMergedAacKept()
    {
        var folder = NewFolder();
        await File.WriteAllBytesAsync(Path.Combine(folder, "1700000000000.aac"), [1, 2]);
        await File.WriteAllBytesAsync(Path.Combine(folder, "1700000001000.aac"), [3]);
        var uploads = new FailingOnce();
        var server = NewServer(folder, uploads);

        // The same capsule is uploaded twice on one server, and the second call must use a new
        // group key.
        var failed = await server.StartUploadPlaybackAsync(new LivePlaybackArgsData { CapsuleId = 42 });
        var retried = await server.StartUploadPlaybackAsync(new LivePlaybackArgsData { CapsuleId = 42 });

        // A failed upload comes back as InvokeError carrying the provider's 500.
        Assert.Equal(LiveTaskResultCode.InvokeError, failed.ResultCode);
        Assert.Equal(500, failed.BusinessCode);
        Assert.True(retried.IsSuccessful);
        Assert.NotEqual(uploads.Uploads[0].GroupKey, uploads.Uploads[1].GroupKey);
        // No MP3 encoder here: the merged AAC is uploaded, marked as AAC.
        var file = uploads.Uploads[1].File;
        Assert.Equal(Path.Combine(folder, "Merge", "merged.aac"), file.FilePath);
        // The merged file holds the two segments' bytes joined in order, and it is still in place
        // on the retry.
        Assert.Equal(new byte[] { 1, 2, 3 }, await File.ReadAllBytesAsync(file.FilePath));
        // The form field values are pinned in order, with the capsule id first.
        Assert.Equal(["42", "40", "0", "1"], file.Fields.Select(x => x.Value));
    }

    [Fact]
    public async Task AFailedMergeUploadsNothingAndIsRebuiltOnRetry()
    {
        var folder = NewFolder();
        await File.WriteAllBytesAsync(Path.Combine(folder, "1700000000000.aac"), [1, 2]);
        await File.WriteAllBytesAsync(Path.Combine(folder, "1700000001000.aac"), [3]);
        // A folder where the merged file goes makes the merge fail, as a locked output file does.
        var blocked = Directory.CreateDirectory(Path.Combine(folder, "Merge", "merged.aac"));
        var uploads = new FailingOnce();
        var server = NewServer(folder, uploads);

        // The merge fails, so no upload is made. The retry then becomes FailingOnce's first,
        // failing call, whose result this test ignores.
        var failed = await server.StartUploadPlaybackAsync(new LivePlaybackArgsData { CapsuleId = 42 });
        blocked.Delete();
        await server.StartUploadPlaybackAsync(new LivePlaybackArgsData { CapsuleId = 42 });

        Assert.Equal(LiveTaskResultCode.InvokeError, failed.ResultCode);
        // Exactly one upload happened, and its file was rebuilt from both segments after the
        // blocking folder was removed.
        Assert.Equal(new byte[] { 1, 2, 3 }, await File.ReadAllBytesAsync(uploads.Uploads.Single().File.FilePath));
    }
}
