namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Cloud 中文档转换组件的下载进度
    /// </summary>
    public interface IConversionDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中文档转换组件的下载
    /// </summary>
    public interface IConversionDownloadCloudProvider
    {    }
}
