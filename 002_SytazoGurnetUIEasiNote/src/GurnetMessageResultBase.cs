namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息对话框结果基类。
/// </summary>
public abstract class GurnetMessageResultBase
{
    /// <summary>
    /// The dialogs here pass true for primary, false for secondary, and null for close or when no
    /// button was chosen.
    /// </summary>
    protected GurnetMessageResultBase(bool? result)
    {
        Result = result;
    }

    /// <summary>
    /// 获取对话框结果。
    /// </summary>
    public bool? Result { get; }
}
