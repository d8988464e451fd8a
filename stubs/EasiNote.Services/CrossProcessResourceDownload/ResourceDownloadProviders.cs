// Stand-in for the download of the on-demand components (RTC, micro class, hybrid live, screen perception, the
// light classroom, FFmpeg, document conversion, the live-streaming helper, the Chrome core) from the resource
// cloud, which cannot be had here: a component counts as installed where its install info names a folder that
// exists, else it is not installed and cannot be downloaded.
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite;

namespace Sytazo.EasiNote.CrossProcessResourceDownload.Base
{
    /// <summary>
    /// 组件的下载：没有资源云，安装信息（<see cref="EN.CloudResource"/>）指向的文件夹存在即为最新，否则无法下载
    /// </summary>
    public class ResourceDownloadProvider
    {
        /// <summary>
        /// 组件在安装信息中的名字：类名去掉“DownloadProvider”
        /// </summary>
        protected virtual string ResourceKey => GetType().Name.Replace("DownloadProvider", "");

        public Task<ResourceDownloadStatus> GetResourceDownloadStatus() =>
            Task.FromResult(IsInstalled() ? ResourceDownloadStatus.UpToDate : ResourceDownloadStatus.DownloadFailed);

        /// <summary>
        /// 下载到 <paramref name="viewModel"/>：已安装时不需下载，否则下载失败
        /// </summary>
        public Task DownloadAsync(ResourceDownloadViewModel viewModel)
        {
            var isInstalled = IsInstalled();
            viewModel.Report(isInstalled ? DownloadState.MustNotDownload : DownloadState.DownloadFailed, isInstalled ? 100 : 0);
            return Task.CompletedTask;
        }

        private bool IsInstalled()
        {
            EN.CloudResource.GetInstallInfo(ResourceKey, out _, out _, out var isInstalled);
            return isInstalled;
        }

        public Task InstallAsync() => Task.CompletedTask;
    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 实时音视频组件的下载
    /// </summary>
    public class RTCDownloadProvider : ResourceDownloadProvider, IRTCDownloadShellProvider, IRTCDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload.MicroClass
{
    /// <summary>
    /// 微课组件的下载
    /// </summary>
    public class MicroClassDownloadProvider : ResourceDownloadProvider, IMicroClassDownloadShellProvider, IMicroClassDownloadCloudProvider
    {
        public Task DownloadAsync(IMicroClassDownloadCloudViewModel viewModel) => DownloadAsync((ResourceDownloadViewModel) viewModel);
    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 混合直播组件的下载
    /// </summary>
    public class HybridLiveDownloadProvider : ResourceDownloadProvider, IHybridLiveDownloadShellProvider, IHybridLiveDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 屏幕感知组件的下载
    /// </summary>
    public class EasiScreenPerceptionDownloadProvider : ResourceDownloadProvider, IEasiScreenPerceptionDownloadShellProvider, IEasiScreenPerceptionDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload.VelsatecKLite
{
    /// <summary>
    /// 轻量课堂组件的下载
    /// </summary>
    public class VelsatecKLiteDownloadProvider : ResourceDownloadProvider, IVelsatecKLiteDownloadShellProvider, IVelsatecKLiteDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// FFmpeg 组件的下载
    /// </summary>
    public class FFmpegDownloadProvider : ResourceDownloadProvider, IFFmpegDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 文档转换组件的下载
    /// </summary>
    public class ConversionDownloadProvider : ResourceDownloadProvider, IConversionDownloadCloudProvider
    {    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 云课堂推流组件的下载
    /// </summary>
    public class CalnelioLiveDownloadProvider : ResourceDownloadProvider, ICalnelioLiveDownloadCloudProvider
    {
        protected override string ResourceKey => OnlineResourceKey.CalnelioLiveServer;

        public Task DownloadAsync(ICalnelioLiveDownloadCloudViewModel viewModel) => DownloadAsync((ResourceDownloadViewModel) viewModel);
    }
}

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// Chrome 内核的下载
    /// </summary>
    public class ChromeCefCoreDownloadProvider : ResourceDownloadProvider
    {
    }
}
