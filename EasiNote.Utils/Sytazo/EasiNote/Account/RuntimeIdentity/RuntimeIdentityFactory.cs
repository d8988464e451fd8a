/*
 * Supplies one shared runtime-identity provider whose IsTraining is always false, so every caller
 * reading Provider sees the normal, non-training identity.
 */
namespace Sytazo.EasiNote.Account.RuntimeIdentity
{
    /// <summary>
    /// 当前用户的运行身份（如教师、培训学员），决定程序的版本特性
    /// </summary>
    public static class RuntimeIdentityFactory
    {
        public static IRuntimeIdentityModeProvider Provider { get; } = new RuntimeIdentityModeProvider();
    }

    /// <summary>
    /// 运行身份
    /// </summary>
    public interface IRuntimeIdentityModeProvider
    {
        /// <summary>
        /// 是否以培训版身份运行
        /// </summary>
        bool IsTraining { get; }
    }

    /// <summary>
    /// 未登录时的运行身份：普通版
    /// </summary>
    public class RuntimeIdentityModeProvider : IRuntimeIdentityModeProvider
    {
        public bool IsTraining => false;
    }
}
