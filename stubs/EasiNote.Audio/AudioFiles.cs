// Stand-in for the audio file part of the audio device library. Joining ADTS AAC files is real
// (ADTS frames carry their own headers, so the files play one after another); writing silent AAC
// and encoding MP3 need native codecs that cannot be had here and fail, so callers keep the AAC.
namespace EasiNote.Audio;

/// <summary>
/// 合并 AAC 文件
/// </summary>
public static class AudioMerger
{
    public static async Task MergeAacFileAsync(string[] aacFiles, string outputFile)
    {
        await using var output = File.Create(outputFile);
        foreach (var file in aacFiles)
        {
            await using var input = File.OpenRead(file);
            await input.CopyToAsync(output);
        }
    }

    /// <summary>
    /// 生成指定时长的静音 AAC 文件
    /// </summary>
    public static Task MergeEmptyAacFileAsync(long totalMilliseconds, string outputFile) =>
        Task.FromException(new NotSupportedException("No AAC encoder on this machine."));
}

/// <summary>
/// 音频格式转换
/// </summary>
public static class AudioConverter
{
    public static Task AacToMp3Async(string aacFile, string mp3File, int bitRate) =>
        Task.FromException(new NotSupportedException("No MP3 encoder on this machine."));
}

/// <summary>
/// 录音文件的时间
/// </summary>
public static class AudioTimeHelper
{
    /// <summary>
    /// 开始录制的时间（文件的创建时间）
    /// </summary>
    public static DateTime GetPlaybackCreationTime(string file) => File.GetCreationTime(file);

    /// <summary>
    /// 结束录制的时间（文件的最后写入时间）
    /// </summary>
    public static DateTime GetPlaybackLastWriteTime(string file) => File.GetLastWriteTime(file);
}
