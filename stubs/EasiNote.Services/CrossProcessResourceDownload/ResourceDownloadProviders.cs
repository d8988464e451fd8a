// Stand-in for the download of the on-demand components (RTC, micro class, hybrid live, screen perception, the
// light classroom, FFmpeg, document conversion, the live-streaming helper, the Chrome core) from the resource
// cloud, which cannot be had here: the components count as installed with the program, so nothing is downloaded.
using System.Threading.Tasks;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite;

namespace Sytazo.EasiNote.CrossProcessResourceDownload.Base
{
    /// <summary>
    /// 组件的下载：组件随程序安装，总是最新，不需下载
    /// </summary>
    public class ResourceDownloadProvider
    {
        public Task<ResourceDownloadStatus> GetResourceDownloadStatus() => Task.FromResult(ResourceDownloadStatus.UpToDate);

        /// <summary>
        /// 下载到 <paramref name="viewModel"/>：不需下载
        /// </summary>
        public Task DownloadAsync(ResourceDownloadViewModel viewModel)
        {
            viewModel.Report(DownloadState.MustNotDownload, 100);
            return Task.CompletedTask;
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
