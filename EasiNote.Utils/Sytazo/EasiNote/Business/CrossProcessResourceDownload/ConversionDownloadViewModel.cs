using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 文档转换组件的下载进度
    /// </summary>
    public class ConversionDownloadViewModel : ResourceDownloadViewModel, IConversionDownloadCloudViewModel
    {
    }
}
