namespace Sytazo.EasiPlugins.WebTools.Models
{
    public sealed class UpdatingResult
    {
        /// <summary>
        /// 用于初始化 <see cref="UpdatingResult"/> 类的新实例。
        /// </summary>
        /// <param name="extensionId">插件包的唯一 ID。</param>
        /// <param name="currentVersion">当前插件的版本号。</param>
        /// <param name="latestVersion">最新的插件包的版本号。</param>
        /// <param name="needUpdate">指示插件是否有可升级的最新版本。</param>
        /// <param name="isSuccess">指示所有操作是否成功完成。</param>
        public UpdatingResult(string extensionId,
            string currentVersion, string latestVersion, bool? needUpdate, bool? isSuccess)
        {
            // Only the id is required; versions and both flags may be null, which leaves the
            // outcome unknown rather than false.
            ExtensionId = extensionId ?? throw new ArgumentNullException(nameof(extensionId));
            CurrentVersion = currentVersion;
            LatestVersion = latestVersion;
            NeedUpdate = needUpdate;
            IsSuccess = isSuccess;
        }

        /// <summary>
        /// 插件包的唯一 ID。
        /// </summary>
        public string ExtensionId { get; }

        /// <summary>
        /// 当前插件的版本号。
        /// </summary>
        public string CurrentVersion { get; }

        /// <summary>
        /// 最新的插件包的版本号。
        /// </summary>
        public string LatestVersion { get; }

        /// <summary>
        /// 指示插件是否有可升级的最新版本。
        /// </summary>
        public bool? NeedUpdate { get; }

        /// <summary>
        /// 指示所有操作是否成功完成。
        /// </summary>
        public bool? IsSuccess { get; }
    }
}
