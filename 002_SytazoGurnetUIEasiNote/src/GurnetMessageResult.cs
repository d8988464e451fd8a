/*
 * Message box result that adds the extension-config check box state to the base true, false or
 * null outcome.
 */
namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息对话框结果。
/// </summary>
public class GurnetMessageResult : GurnetMessageResultBase
{
    public GurnetMessageResult(bool? result, bool isExtensionConfigChecked) : base(result)
    {
        IsExtensionConfigChecked = isExtensionConfigChecked;
    }

    public bool IsExtensionConfigChecked { get; }
}
