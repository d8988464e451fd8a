namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息窗口模式：普通或大窗口。
/// </summary>
public enum GurnetMessageWindowMode
{
    Normal,
    Large,
}
