namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息图标。
/// </summary>
public enum GurnetMessageIcon
{
    Normal,
    Success,
    Warning,
    Error,
}
