using Sytazo.EasiNote.Web;

namespace EasiNote.DocumentConversion;

/// <summary>
/// 文档转换管理
/// </summary>
public interface IConversionManager : IDisposable
{
    /// <summary>
    /// 转换状态改变
    /// </summary>
    event EventHandler<ConversionStateChangedEventArgs> ConversionStateChanged;

    /// <summary>
    /// 提交文档转换
    /// </summary>
    ReturnValue<ConvertDocumentResponseData> ConvertFile(ConvertDocumentRequestArgument argument, ConversionServiceConfig config);

    /// <summary>
    /// 获取一个转换的进度
    /// </summary>
    ReturnValue<ConversionProgressData> GetDocumentConversionProgress(string convertId);

    /// <summary>
    /// 获取所有转换的进度
    /// </summary>
    ReturnValue<IList<ConversionProgressData>> GetAllDocumentConversionProgress();
}
