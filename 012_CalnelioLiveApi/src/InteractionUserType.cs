namespace Calnelio.Live.Api;

/// <summary>
/// <para>默认：声网与互动直播 - 互动直播用户类型</para>
/// Teacher - 管理员
/// Assistant - 助教
/// Student - 学生
/// </summary>
public enum InteractionUserType
{
    /// <summary>
    /// Declaration order sets the underlying values Teacher=0, Assistant=1, Student=2, so
    /// reordering breaks any stored or serialized numbers.
    /// </summary>
    Teacher,
    Assistant,
    Student,
    /// <summary>
    /// 主播即老师、助教（其他版本的写法）；同值的名称写在后面，ToString 仍得到 Teacher、Assistant
    /// </summary>
    Anchor = Teacher,
    TeacherAssistender = Assistant
}
