namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 网页请求打开本地文件对话框的参数
/// </summary>
public class OpenLocalFileDialogArgument
{
}

/// <summary>
/// 本地文件对话框的结果
/// </summary>
public class OpenLocalFileDialogResult
{
}

/// <summary>
/// 网页请求上传本地文件的参数
/// </summary>
public class LocalFileUploadArgument
{
}

/// <summary>
/// 本地文件上传的结果
/// </summary>
public class LocalFileUploadResult
{
}

/// <summary>
/// 网页请求取消上传本地文件的参数
/// </summary>
public class LocalFileCancelUploadArgument
{
}
