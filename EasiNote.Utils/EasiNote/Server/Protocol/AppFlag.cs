namespace EasiNote.Server.Protocol;

/// <summary>
/// 与主程序通讯的应用
/// </summary>
public enum AppFlag
{
    /// <summary>
    /// 云课堂直播
    /// </summary>
    Calnelio,
}
