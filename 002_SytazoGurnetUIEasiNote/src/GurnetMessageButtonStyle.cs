namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息按钮样式。
/// </summary>
public enum GurnetMessageButtonStyle
{
    Primary,
    PrimaryWarning,
    Secondary,
    SecondaryWarning,
    SecondaryBrand,
}
