namespace Sytazo.EasiPlugins.Models;

/// <summary>
///     错误码。
/// </summary>
public enum ErrorCode : uint
{
    /// <summary>
    ///     成功。
    /// </summary>
    Success = 0,

    #region 系统或环境错误。

    /// <summary>
    ///     操作系统版本过低，安装失败。
    /// </summary>
    OsVersionTooOld = 65537,

    /// <summary>
    ///     系统盘容量过低，安装失败。
    /// </summary>
    DriveNotCompatible = 65552,

    #endregion

    /// <summary>
    ///     未知错误。
    /// </summary>
    Unknown = 0xFFFF_FFFF
}
