// Stand-in for the document conversion client: documents are converted by a remote service that
// cannot be had here, so every submission is refused with a message, no conversion is ever in
// progress and no state change is raised.
using Sytazo.EasiNote.Web;

namespace EasiNote.DocumentConversion;

/// <summary>
/// 一路文档转换的处理者
/// </summary>
public class ConversionConsumer
{
}

/// <summary>
/// 文档转换管理：由 <see cref="ConversionConsumer"/> 并行处理提交的转换
/// </summary>
public class ConversionManager : IConversionManager
{
    private readonly List<ConversionConsumer> _consumers;

    public ConversionManager(List<ConversionConsumer> consumers)
    {
        _consumers = consumers;
    }

#pragma warning disable CS0067 // No conversion runs, so no state changes.
    public event EventHandler<ConversionStateChangedEventArgs>? ConversionStateChanged;
#pragma warning restore CS0067

    public ReturnValue<ConvertDocumentResponseData> ConvertFile(ConvertDocumentRequestArgument argument, ConversionServiceConfig config)
    {
        return new ReturnValue<ConvertDocumentResponseData>
        {
            ErrorCode = 1,
            Message = $"The document conversion service at {config.Host} cannot be reached ({_consumers.Count} consumers idle).",
        };
    }

    public ReturnValue<ConversionProgressData> GetDocumentConversionProgress(string convertId)
    {
        return new ReturnValue<ConversionProgressData> { ErrorCode = 1, Message = $"No conversion {convertId}." };
    }

    public ReturnValue<IList<ConversionProgressData>> GetAllDocumentConversionProgress()
    {
        return new ReturnValue<IList<ConversionProgressData>> { Data = new List<ConversionProgressData>() };
    }

    public void Dispose()
    {
    }
}
