namespace Sytazo.EasiNote.CrossProcessResourceDownload.VelsatecKLite
{
    /// <summary>
    /// Shell 中轻量课堂组件的下载进度
    /// </summary>
    public interface IVelsatecKLiteDownloadShellViewModel
    {
    }

    /// <summary>
    /// Shell 中轻量课堂组件的下载
    /// </summary>
    public interface IVelsatecKLiteDownloadShellProvider
    {    }

    /// <summary>
    /// Cloud 中轻量课堂组件的下载进度
    /// </summary>
    public interface IVelsatecKLiteDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中轻量课堂组件的下载
    /// </summary>
    public interface IVelsatecKLiteDownloadCloudProvider
    {    }
}
