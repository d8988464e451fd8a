using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload.MicroClass
{
    /// <summary>
    /// 微课组件的下载进度
    /// </summary>
    public class MicroClassDownloadViewModel : ResourceDownloadViewModel, IMicroClassDownloadShellViewModel, IMicroClassDownloadCloudViewModel
    {
    }
}
