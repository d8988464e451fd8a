using System;

namespace Sytazo.EasiPlugins.ExtensionService.Models
{
    /// <summary>
    /// 版本更新的结果。
    /// </summary>
    public sealed class OtaResult
    {
        /// <summary>
        /// 初始化 <see cref="OtaResult"/> 类的新实例。
        /// </summary>
        /// <param name="extensionId">相应的插件 ID。</param>
        /// <param name="currentVersion">当前版本号。</param>
        /// <param name="latestVersion">最新版本号。</param>
        /// <param name="needUpdate">需要更新。</param>
        /// <param name="isSuccess">请求成功。</param>
        public OtaResult(string? extensionId, string? currentVersion, string? latestVersion, bool? needUpdate,
            bool? isSuccess)
        {
            // Only the ID is required. The versions and both flags may stay null, so readers must
            // treat null as unknown rather than false.
            ExtensionId = extensionId ?? throw new ArgumentNullException(nameof(extensionId));
            CurrentVersion = currentVersion;
            LatestVersion = latestVersion;
            NeedUpdate = needUpdate;
            IsSuccess = isSuccess;
        }

        /// <summary>
        /// 获取相应的插件 ID。
        /// </summary>
        public string ExtensionId { get; }

        /// <summary>
        /// 获取当前版本号。
        /// </summary>
        public string? CurrentVersion { get; }

        /// <summary>
        /// 获取最新版本号。
        /// </summary>
        public string? LatestVersion { get; }

        /// <summary>
        /// 是否需要更新。
        /// </summary>
        public bool? NeedUpdate { get; }

        /// <summary>
        /// 请求是否成功。如果请求不成功，则 <see cref="NeedUpdate"/> 无意义。
        /// </summary>
        public bool? IsSuccess { get; }
    }
}
