/*
 * Builds one playback recording per class id out of the temporary .aac segments in the cache
 * folder, then hands it to an upload provider. StartUploadPlaybackAsync runs the steps in order:
 * merge the segments, convert the result to mp3, then start or reuse an upload. Each finished step
 * is recorded in _playbackInfo, so a repeated call skips it, and a new upload starts only when the
 * last one failed or its progress can't be read. Start and end times come from the creation time
 * of the first segment and the last-write time of the last one, and are cached per class id in
 * static dictionaries that every instance shares. GetUploadProgressAsync and
 * CancelUploadPlaybackAsync only work after an upload has created _businessUploadProvider.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.IO;
using EasiNote.Audio;
using EasiNote.IndependentUpload;
using EasiNote.IndependentUpload.Business;
using Calnelio.Live.Api;

namespace Calnelio.Live.Server;

/// <summary>
/// 回放服务
/// </summary>
public class PlaybackServer : ServerBase, IPlaybackServer
{
	/// <summary>
	/// Folder that holds the temporary .aac segments. The merged outputs go into its Merge
	/// subfolder.
	/// </summary>
	private readonly string _cacheFolder;

	/// <summary>
	/// Per-instance record of merge, encode and upload progress. InnerUploadPlaybackAsync reads it
	/// to skip steps that are already done.
	/// </summary>
	private readonly PlaybackInfo _playbackInfo;

	private readonly IUploadProvider _uploadProvider;

	private readonly PlaybackUploadWebService _uploadWebService;

	/// <summary>
	/// Stays null until the first upload attempt and is replaced by each later attempt, so progress
	/// and cancel calls always target the latest one.
	/// </summary>
	private BusinessUploadProvider? _businessUploadProvider;

	/// <summary>
	/// Guards against overlapping StartUploadPlaybackAsync calls. It is set and cleared only in
	/// that method.
	/// </summary>
	private bool _isUploading;

	/// <summary>
	/// Set by GetPlaybackEndTimeAsync when the first and last segment timestamps are equal and
	/// SuccessStopRecordTimeStamp is known. It makes MergePlaybackFileAsync build the file from the
	/// total duration instead of the segments.
	/// </summary>
	private bool _isNeedUseVirtualAudioPatches;

	/// <summary>
	/// 构造器
	/// </summary>
	/// <param name="uploadProvider"></param>
	/// <param name="uploadWebService"></param>
	/// <param name="classId"></param>
	/// <param name="cacheFolder"></param>
	public PlaybackServer(IUploadProvider uploadProvider, PlaybackUploadWebService uploadWebService, string classId, string cacheFolder)
	{
		_cacheFolder = cacheFolder;
		_playbackInfo = new PlaybackInfo(classId);
		_uploadProvider = uploadProvider;
		_uploadWebService = uploadWebService;
	}

	/// <summary>
	/// 获取临时回放文件
	/// </summary>
	/// <returns></returns>
	public string GetTempPlaybackPath()
	{
		// Segments are named by the current timestamp. GetTempFileList sorts file names, so
		// recording order depends on these names sorting in time order.
		return Path.Combine(_cacheFolder, $"{LiveTimeHelper.GetTimeStamp(DateTime.Now)}.aac");
	}

	/// <summary>
	/// 获取回放时间
	/// </summary>
	/// <returns></returns>
	public async Task<LiveTaskResult<StopLiveData>> GetPlaybackTimeDataAsync()
	{
		// Both values are cached per class id on first use, so later calls return the same start
		// and end even if more segments appear.
		var result = new LiveTaskResult<StopLiveData>(LiveTaskResultCode.Success)
		{
			BusinessData = new StopLiveData()
			{
				StartTime = GetPlaybackStartTime(),
				EndTime = await GetPlaybackEndTimeAsync()
			}
		};
		return result;
	}

	/// <summary>
	/// 上传回放
	/// </summary>
	/// <returns></returns>
	public async Task<LiveTaskResult<LivePlaybackTotalTime>> StartUploadPlaybackAsync(LivePlaybackArgsData? playbackArgs)
	{
		if (playbackArgs == null)
		{
			return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.ParamsError, "无效调用：LivePlaybackArgsData参数为空！");
		}

		// A second caller waits once, for 30 seconds. If the first upload has finished by then, it
		// runs its own pass, which usually finds merge and encode already done.
		if (_isUploading)
		{
			// 发现同时调用多次上传回放，等待30s后，如仍未完成则不等待，直接中断调用；
			await Task.Delay(TimeSpan.FromSeconds(30));
			if (_isUploading)
			{
				return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.RepeatedInvoke, "正在执行中，请勿重复的调用！");
			}
		}

		// Cleared in finally, so a thrown exception can't leave later calls rejected as repeated.
		_isUploading = true;
		try
		{
			// An exception from the merge step is rethrown and lands in the catch below as
			// InvokeError.
			return await InnerUploadPlaybackAsync(_playbackInfo.ClassId, playbackArgs, _cacheFolder);
		}
		catch (Exception ex)
		{
			Log.Error(ex); //理论上不应该抛出异常到宿主
			return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.InvokeError, ex.Message);
		}
		finally
		{
			_isUploading = false;
		}
	}

	/// <summary>
	/// 取消上传回放
	/// </summary>
	/// <returns></returns>
	public async Task<LiveTaskResult> CancelUploadPlaybackAsync()
	{
		if (_businessUploadProvider == null)
		{
			return new LiveTaskResult(LiveTaskResultCode.InvalidInvoke, "无效调用：上传服务未初始化！");
		}

		// Cancels whichever upload attempt created the current provider.
		var result = await _businessUploadProvider.CancelUploadAsync();
		if (!result.Success)
		{
			return new LiveTaskResult(LiveTaskResultCode.InvokeError, result.Message)
			{
				BusinessCode = result.ErrorCode
			};
		}

		return new LiveTaskResult(LiveTaskResultCode.Success);
	}

	/// <summary>
	/// 获取上传进度
	/// </summary>
	/// <returns></returns>
	public async Task<LiveTaskResult<LivePlaybackUploadProgress>> GetUploadProgressAsync()
	{
		if (_businessUploadProvider != null)
		{
			// Every poll goes through ReportUploadResult, which may mark the stored upload as
			// failed so the next upload call restarts it.
			var uploadResult = await _businessUploadProvider.RequestUploadProgressAsync();
			ReportUploadResult(uploadResult.Success, uploadResult.Data);

			// A negative Data value means failure. For example, Data -1 gives NonNegativeError
			// with Progress -1.
			if (uploadResult.Success && uploadResult.Data >= 0)
			{
				return new LiveTaskResult<LivePlaybackUploadProgress>(LiveTaskResultCode.Success, uploadResult.Message)
				{
					BusinessCode = uploadResult.ErrorCode,
					BusinessData = new LivePlaybackUploadProgress()
					{
						Progress = uploadResult.Data
					}
				};
			}
			else
			{
				return new LiveTaskResult<LivePlaybackUploadProgress>(LiveTaskResultCode.NonNegativeError, uploadResult.Message)
				{
					BusinessCode = uploadResult.ErrorCode,
					BusinessData = new LivePlaybackUploadProgress()
					{
						Progress = uploadResult.Data
					}
				};
			}
		}

		// Returned when no upload has started yet. Both BusinessCode and Progress are -1.
		return new LiveTaskResult<LivePlaybackUploadProgress>(LiveTaskResultCode.InvalidInvoke, "无效调用：未上传，无法获取上传进度！")
		{
			BusinessCode = -1,
			BusinessData = new LivePlaybackUploadProgress()
			{
				Progress = -1,
			}
		};
	}

	/// <summary>
	/// Reports only failures and completion (progress of 100 or more). A poll after completion
	/// reports success again.
	/// </summary>
	private void ReportUploadResult(bool isSuccessful, double progress)
	{
		// 只在 获取进度失败 或 上传失败时 记录日志，否则上传进度回调问题 会频繁调用记录 造成日志量过大
		if (!isSuccessful || progress < 0)
		{
			// 报备 返回结果
			LiveReportDataFactory.GetClientReportData(_playbackInfo.ClassId, progress, "上传进程上传回放文件失败", nameof(ReportUploadResult)).ReportPlaybackLog();

			if (_playbackInfo.UploadInfo != null)
			{
				_playbackInfo.UploadInfo.IsUploadFailed = true;
			}
		}
		else if (isSuccessful && progress >= 100)
		{
			// 报备 返回结果
			LiveReportDataFactory.GetClientReportData(_playbackInfo.ClassId, progress, "上传进程上传回放文件成功", nameof(ReportUploadResult)).ReportPlaybackLog();
		}
	}

	private async Task<LiveTaskResult<LivePlaybackTotalTime>> InnerUploadPlaybackAsync(string classId, LivePlaybackArgsData args, string cacheFolder)
	{
		// Merging runs once per instance. If no segments are found, nothing is marked merged, so a
		// later call tries again.
		if (!_playbackInfo.IsMerged || _playbackInfo.AacMergedFile == null)
		{
			//当前缓存所有的回放文件
			var tempFileData = GetTempFileList(cacheFolder);
			if (tempFileData.Count == 0)
			{
				return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.ParamsError, "上传失败：致命问题，未获得回放文件！");
			}

			// The total is computed before the merge because computing the end time can set
			// _isNeedUseVirtualAudioPatches, which the merge reads.
			_playbackInfo.TotalMilliseconds = await GetPlaybackTotalMillisecondsAsync(classId, cacheFolder);
			_playbackInfo.AacMergedFile = await MergePlaybackFileAsync(classId, tempFileData, cacheFolder);
			_playbackInfo.IsMerged = true;
		}

		// If conversion fails, the .aac path comes back and is still marked encoded, so that pass
		// uploads the aac file and does not retry the conversion.
		if (!_playbackInfo.IsEncoded || _playbackInfo.EncodedFile == null)
		{
			_playbackInfo.EncodedFile = await ConvertPlaybackFileAsync(classId, _playbackInfo.AacMergedFile, cacheFolder);
			_playbackInfo.IsEncoded = true;
		}

		//之前的文件是否上传成功过
		if (_businessUploadProvider == null || _playbackInfo.UploadInfo == null)
		{
			return await InvokeUploadProcessAsync(_playbackInfo, _playbackInfo.EncodedFile, args);
		}

		// An existing upload is kept if its progress can be read, is not negative and was not
		// flagged failed. The call then returns success without uploading again.
		var uploadResult = await _businessUploadProvider.RequestUploadProgressAsync();
		if (!uploadResult.Success || uploadResult.Data < 0 || _playbackInfo.UploadInfo.IsUploadFailed)
		{
			return await InvokeUploadProcessAsync(_playbackInfo, _playbackInfo.EncodedFile, args);
		}

		return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.Success)
		{
			BusinessData = new LivePlaybackTotalTime()
			{
				Milliseconds = _playbackInfo.TotalMilliseconds
			}
		};
	}

	/// <summary>
	/// 调用上传流程
	/// </summary>
	/// <param name="playbackInfo">回放信息</param>
	/// <param name="encodedFile">回放文件</param>
	/// <param name="args">业务数据</param>
	/// <returns>调用结果</returns>
	private async Task<LiveTaskResult<LivePlaybackTotalTime>> InvokeUploadProcessAsync(PlaybackInfo playbackInfo, string encodedFile, LivePlaybackArgsData args)
	{
		// Each attempt gets a new GUID group key, so a retry forms a group separate from earlier
		// attempts.
		string groupKey = Guid.NewGuid().ToString();
		var uploadResult = await InvokeUploadProcessAsync(groupKey, encodedFile, args);
		// UploadInfo is replaced on every attempt, and its failure flag comes from this request's
		// result.
		playbackInfo.UploadInfo = new PlaybackUploadInfo(groupKey)
		{
			IsUploadFailed = !uploadResult.Success
		};
		if (!uploadResult.Success && uploadResult.ErrorCode == 10000)
		{
			// 上传过程中出现通讯故障，可能是上传服务出现故障，尝试结束上传服务进程，等待下次重新唤起
			UploadServiceProcessHelper.TryKillService();
		}

		if (!uploadResult.Success)
		{
			return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.InvokeError, uploadResult.Message)
			{
				BusinessCode = uploadResult.ErrorCode
			};
		}
		else
		{
			return new LiveTaskResult<LivePlaybackTotalTime>(LiveTaskResultCode.Success, uploadResult.Message)
			{
				BusinessData = new LivePlaybackTotalTime()
				{
					Milliseconds = playbackInfo.TotalMilliseconds
				}
			};
		}
	}

	/// <summary>
	/// 调用上传流程
	/// </summary>
	/// <param name="groupKey">前置key</param>
	/// <param name="playbackFile">回放文件</param>
	/// <param name="args">业务数据</param>
	/// <returns>调用结果</returns>
	private Task<UploadResult> InvokeUploadProcessAsync(string groupKey, string playbackFile, LivePlaybackArgsData args)
	{
		// Only one file is sent, so it gets seq 0.
		var playbackFiles = GetPlaybackFileUploadData(args.CapsuleId, new List<string>()
		{
			playbackFile
		});

		// The provider is assigned before the request is awaited, so progress and cancel calls
		// reach this attempt while it runs.
		_businessUploadProvider = new LivePlaybackUploadProvider(_uploadProvider, groupKey, args);
		return _businessUploadProvider.RequestUploadAsync(_uploadWebService, playbackFiles);
	}

	private long GetPlaybackStartTime()
	{
		string classId = _playbackInfo.ClassId;
		// Looks in the static cache shared by all instances first; TryAdd below keeps the first
		// stored value for each class id.
		if (PlaybackStartTimes.ContainsKey(classId) && PlaybackStartTimes.TryGetValue(classId, out long result))
		{
			return result;
		}

		// Returns 0 when no segments exist, and that 0 is also cached for the class id.
		long value = GetPlaybackStartTime(_cacheFolder);
		PlaybackStartTimes.TryAdd(classId, value);
		//报备
		LiveReportDataFactory.GetClientReportData(classId, value, "客户端获取音频的开始时间戳", nameof(GetPlaybackStartTime)).ReportPlaybackLog();
		return value;
	}

	private async Task<long> GetPlaybackEndTimeAsync()
	{
		string classId = _playbackInfo.ClassId;
		// Same caching as the start time: the first computed end time for a class id is kept.
		if (PlaybackEndTimes.ContainsKey(classId) && PlaybackEndTimes.TryGetValue(classId, out long result))
		{
			return result;
		}

		long value = await GetPlaybackEndTimeAsync(_cacheFolder);
		PlaybackEndTimes.TryAdd(classId, value);
		//报备
		LiveReportDataFactory.GetClientReportData(classId, value, "客户端获取音频的结束时间戳", nameof(GetPlaybackEndTimeAsync)).ReportPlaybackLog();
		return value;
	}

	/// <summary>
	/// 获取回放文件路径（回放存储目录，非临时）
	/// </summary>
	/// <param name="playbackFolder"></param>
	/// <param name="extension"></param>
	/// <returns></returns>
	public string GetPlaybackFilePath(string playbackFolder, string extension)
	{
		// For a cache folder "cache" and extension ".mp3" this gives cache/Merge/merged.mp3.
		string destFolder = GetMergePlaybackFolder(playbackFolder);
		return Path.Combine(destFolder, $"merged{extension}");
	}

	/// <summary>
	/// 获取回放合并文件父目录路径
	/// </summary>
	/// <param name="playbackFolder"></param>
	/// <returns></returns>
	private string GetMergePlaybackFolder(string playbackFolder)
	{
		// Merged output sits in a subfolder. GetTempFileList reads only the top folder, so merged
		// files never count as segments. A failure to create the folder is only logged.
		string destFolder = Path.Combine(playbackFolder, "Merge");
		try
		{
			Directory.CreateDirectory(destFolder);
		}
		catch (IOException ex)
		{
			Log.Error(ex);
		}

		return destFolder;
	}

	/// <summary>
	/// 获取临时回放文件列表
	/// </summary>
	/// <param name="playbackFolder"></param>
	/// <returns></returns>
	private List<string> GetTempFileList(string playbackFolder)
	{
		List<string> result = new List<string>();
		if (Directory.Exists(playbackFolder))
		{
			try
			{
				// GetFiles lists only the top directory. Array.Sort orders the names with the
				// default string comparer.
				string[] files = Directory.GetFiles(playbackFolder);
				Array.Sort(files);
				foreach (string file in files)
				{
					// Only .aac files are kept, matched without regard to case. Any error during
					// listing is logged and the list gathered so far is returned.
					if (string.Equals(Path.GetExtension(file), ".aac", StringComparison.CurrentCultureIgnoreCase))
					{
						result.Add(file);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}

		return result;
	}

	/// <summary>
	/// 获取回放文件上传数据
	/// </summary>
	/// <param name="capsuleId"></param>
	/// <param name="filePaths"></param>
	/// <returns></returns>
	private List<FileUploadData> GetPlaybackFileUploadData(long capsuleId, List<string> filePaths)
	{
		// Sorts the caller's list in place; seq numbers follow the sorted order, starting at 0.
		filePaths.Sort();
		int seq = 0;
		List<FileUploadData> list = new List<FileUploadData>();
		foreach (string filePath in filePaths)
		{
			// Maps the extension to the encode type: .aac is 1, .mp3 is 2, anything else is 0.
			// merged.mp3 gives 2; an upload of merged.aac after a failed conversion gives 1.
			int audioEncodeType = 0;
			if (string.Equals(Path.GetExtension(filePath), ".aac", StringComparison.OrdinalIgnoreCase))
			{
				audioEncodeType = 1;
			}
			else if (string.Equals(Path.GetExtension(filePath), ".mp3", StringComparison.OrdinalIgnoreCase))
			{
				audioEncodeType = 2;
			}

			list.Add(new FileUploadData(filePath, ToCallbackFields(capsuleId, seq, audioEncodeType)));
			seq++;
		}

		return list;
	}

	/// <summary>
	/// Builds the form fields sent with each file; x:type is always "40".
	/// </summary>
	private IList<Sytazo.Net.Http.FieldEntry> ToCallbackFields(long capsuleId, int seq, int audioEncodeType = 0)
	{
		// 生成音频的编码方式
		// 0、不确定
		// 1、aac
		// 2、mp3
		return new List<Sytazo.Net.Http.FieldEntry>()
		{
			new Sytazo.Net.Http.FieldEntry()
			{
				Key = "x:capsuleid",
				Value = capsuleId.ToString()
			},
			//上传的类型，回放40
			new Sytazo.Net.Http.FieldEntry()
			{
				Key = "x:type",
				Value = "40"
			},
			//文件分片时候的下标
			new Sytazo.Net.Http.FieldEntry()
			{
				Key = "x:seq",
				Value = seq.ToString()
			},
			//音频编码类型
			new Sytazo.Net.Http.FieldEntry()
			{
				Key = "x:audio_encode_type",
				Value = audioEncodeType.ToString()
			},
		};
	}

	/// <summary>
	/// 成功停止录制音频的时间点（有效）；
	/// 业务使用：考虑在部分场景停止录制音频时异常导致音频文件未生成，在计算回放总时长时使用
	/// </summary>
	public long? SuccessStopRecordTimeStamp { get; set; }

	/// <summary>
	/// 获取回放总时长（毫秒）
	/// </summary>
	/// <param name="classId"></param>
	/// <param name="cacheFolder"></param>
	/// <returns></returns>
	private async Task<long> GetPlaybackTotalMillisecondsAsync(string classId, string cacheFolder)
	{
		// The static PlaybackInfo cache by class id is used first. Otherwise the total is end
		// minus start, for example 61000 - 1000 = 60000 ms, or 0 when there are no segments.
		long totalMilliseconds;
		if (PlaybackInfo.PlaybackTotalMilliseconds.ContainsKey(classId))
		{
			totalMilliseconds = PlaybackInfo.PlaybackTotalMilliseconds[classId];
		}
		else
		{
			totalMilliseconds = await GetPlaybackEndTimeAsync(cacheFolder) - GetPlaybackStartTime(cacheFolder);
			PlaybackInfo.PlaybackTotalMilliseconds.Add(classId, totalMilliseconds);
		}

		return totalMilliseconds;
	}

	/// <summary>
	/// 合并回放文件
	/// </summary>
	/// <param name="classId"></param>
	/// <param name="tempFileData"></param>
	/// <param name="cacheFolder"></param>
	/// <returns></returns>
	private async Task<string> MergePlaybackFileAsync(string classId, List<string> tempFileData, string cacheFolder)
	{
		// The merged path is returned even when there are no segments to merge.
		string playbackFile = GetPlaybackFilePath(cacheFolder, ".aac");
		if (tempFileData.Count == 0)
		{
			return playbackFile;
		}

		try
		{
			// The duration-based merge ignores the segment list entirely.
			if (_isNeedUseVirtualAudioPatches)
			{
				await AudioMerger.MergeEmptyAacFileAsync(await GetPlaybackTotalMillisecondsAsync(classId, cacheFolder), playbackFile);
			}
			else
			{
				await AudioMerger.MergeAacFileAsync(tempFileData.ToArray(), playbackFile);
			}
		}
		catch (Exception ex)
		{
			Log.Error(ex);
			LiveReportDataFactory.GetClientReportData(classId, ex.Message, "合并回放文件失败！", nameof(MergePlaybackFileAsync)).ReportPlaybackLog();
			// Rethrown after reporting, so IsMerged stays false and StartUploadPlaybackAsync turns
			// the error into InvokeError.
			throw;
		}

		return playbackFile;
	}

	/// <summary>
	/// 转换回放文件（aac to mp3），失败时返回原文件
	/// </summary>
	/// <param name="classId"></param>
	/// <param name="aacFile"></param>
	/// <param name="cacheFolder"></param>
	/// <returns></returns>
	private async Task<string> ConvertPlaybackFileAsync(string classId, string aacFile, string cacheFolder)
	{
		string playbackFile = GetPlaybackFilePath(cacheFolder, ".mp3");
		try
		{
			await AudioConverter.AacToMp3Async(aacFile, playbackFile, 48);
		}
		catch (Exception ex)
		{
			LiveReportDataFactory.GetClientReportData(classId, ex.Message, "转换回放音频文件（aac to mp3）失败！", nameof(ConvertPlaybackFileAsync)).ReportPlaybackLog();
			// Falls back to the merged .aac so the upload can still go ahead.
			return aacFile;
		}

		return playbackFile;
	}

	#region 回放计算时间相关实现

	//取文件列表第1个文件的创建时间作为开始时间，无文件则返回0
	public long GetPlaybackStartTime(string playbackFolder)
	{
		// Scans the folder again on every call; no result is cached here.
		List<string> tempFileList = GetTempFileList(playbackFolder);
		if (tempFileList.Count == 0)
		{
			return 0L;
		}

		return LiveTimeHelper.GetTimeStamp(AudioTimeHelper.GetPlaybackCreationTime(tempFileList.First()));
	}

	//取文件列表最后1个文件的最后写入时间作为结束时间，无文件则返回0
	public async Task<long> GetPlaybackEndTimeAsync(string playbackFolder)
	{
		List<string> tempFileList = GetTempFileList(playbackFolder);
		if (tempFileList.Count == 0)
		{
			return 0L;
		}

		string lastFile = tempFileList.Last();
		// Runs on the thread pool and scans the folder a second time, through
		// GetPlaybackStartTime, to compare against the start.
		return await Task.Run(() =>
		{
			long startTimeStamp = GetPlaybackStartTime(playbackFolder);
			long endTimeStamp = LiveTimeHelper.GetTimeStamp(AudioTimeHelper.GetPlaybackLastWriteTime(lastFile));
			// Example: a single segment whose creation and last-write timestamps are equal gives a
			// difference of 0. If SuccessStopRecordTimeStamp is set, the end becomes that value
			// and the merge switches to the duration-based path; if not, the end equals the start.
			if (endTimeStamp - startTimeStamp == 0 && SuccessStopRecordTimeStamp.HasValue)
			{
				_isNeedUseVirtualAudioPatches = true;
				endTimeStamp = SuccessStopRecordTimeStamp.Value;
			}

			return endTimeStamp;
		});
	}

	#endregion

	/// <summary>
	/// Static, so the cache outlives any single instance; no code here ever removes an entry.
	/// </summary>
	private static readonly ConcurrentDictionary<string, long> PlaybackStartTimes = new ConcurrentDictionary<string, long>();

	private static readonly ConcurrentDictionary<string, long> PlaybackEndTimes = new ConcurrentDictionary<string, long>();
}

/// <summary>
/// 回放的上传信息；
/// 存储回放上传的分组key及上传状态
/// </summary>
class PlaybackUploadInfo
{
	/// <summary>
	/// 构造器
	/// </summary>
	/// <param name="key"></param>
	public PlaybackUploadInfo(string key)
	{
		LatestGroupKey = key;
	}

	/// <summary>
	/// 关联唯一的groupKey
	/// </summary>
	public string LatestGroupKey { get; }

	/// <summary>
	/// 是否上传失败
	/// </summary>
	public bool IsUploadFailed { get; set; }
}
