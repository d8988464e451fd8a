using System;
using System.Collections.Generic;

namespace Calnelio.Live.Server
{
    /// <summary>
    /// 回放信息
    /// </summary>
    class PlaybackInfo
    {
        /// <summary>
        /// Shared across all instances and keyed by class id, ignoring case, so "ABC" and "abc" map
        /// to the same total.
        /// </summary>
        public static readonly Dictionary<string, long> PlaybackTotalMilliseconds = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The class id is fixed at creation; all the other playback details can be set later.
        /// </summary>
        public PlaybackInfo(string classId)
        {
            ClassId = classId;
        }

        public string ClassId { get; }

        /// <summary>
        /// 回放总毫秒数
        /// </summary>
        public long TotalMilliseconds { get; set; }

        /// <summary>
        /// 是否混音过了
        /// </summary>
        public bool IsMerged { get; set; }

        /// <summary>
        /// AAC 混音文件
        /// </summary>
        public string AacMergedFile { get; set; }

        /// <summary>
        /// 回放编码文件
        /// </summary>
        public string EncodedFile { get; set; }

        /// <summary>
        /// 回放是否编码
        /// </summary>
        public bool IsEncoded { get; set; }

        /// <summary>
        /// 回放上传信息
        /// </summary>
        public PlaybackUploadInfo UploadInfo { get; set; }
    }
}
