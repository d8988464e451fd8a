// Stand-in for the web support services that the web pages call: the module usability service
// reports every named client module usable, and the local file service, whose dialog and upload
// go through a remote file server that cannot be had here, refuses with a message; cancelling
// finds nothing to cancel.
using Sytazo.EasiNote.Cloud;

namespace Sytazo.EasiNote.Web;

/// <summary>
/// 网页使用的客户端服务
/// </summary>
public static class WebSupport
{
    public static ModuleUsabilityService ModuleUsabilityService { get; } = new();

    public static LocalFileService FileService { get; } = new();
}

/// <summary>
/// 客户端功能模块的可用性
/// </summary>
public class ModuleUsabilityService
{
    public IDictionary<string, bool> CheckClientModulesUsability(IEnumerable<string> moduleNames)
    {
        return moduleNames.Distinct().ToDictionary(x => x, _ => true);
    }
}

/// <summary>
/// 网页选择并上传本地文件
/// </summary>
public class LocalFileService : Sytazo.EasiNote.PublicApi.ILocalFileService
{
    private const string Unavailable = "The file service cannot be reached.";

    public Task<ReturnValue<OpenLocalFileDialogResult>> OpenFileDialogAsync(OpenLocalFileDialogArgument argument)
    {
        return Task.FromResult(new ReturnValue<OpenLocalFileDialogResult> { ErrorCode = 1, Message = Unavailable });
    }

    public Task<ReturnValue<LocalFileUploadResult>> UploadLocalFileAsync(LocalFileUploadArgument argument)
    {
        return Task.FromResult(new ReturnValue<LocalFileUploadResult> { ErrorCode = 1, Message = Unavailable });
    }

    public ReturnValue CancelUploadLocalFile(LocalFileCancelUploadArgument argument)
    {
        return new ReturnValue();
    }
}
