using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;
using Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload.VelsatecKLite
{
    /// <summary>
    /// 轻量课堂组件的下载进度
    /// </summary>
    public class VelsatecKLiteDownloadViewModel : ResourceDownloadViewModel, IVelsatecKLiteDownloadShellViewModel, IVelsatecKLiteDownloadCloudViewModel
    {
    }
}
