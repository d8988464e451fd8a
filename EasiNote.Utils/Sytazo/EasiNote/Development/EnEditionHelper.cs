/*
 * A single shared instance carries the identity provider that edition checks depend on; callers
 * must handle null before the setter runs.
 */
using Sytazo.EasiNote.Account.RuntimeIdentity;

namespace Sytazo.EasiNote.Development
{
    /// <summary>
    /// 程序当前的版本特性
    /// </summary>
    public class EnEditionHelper
    {
        public static EnEditionHelper Instance { get; } = new EnEditionHelper();

        /// <summary>
        /// 版本特性所依据的运行身份；账号系统建立后设置
        /// </summary>
        public IRuntimeIdentityModeProvider? RuntimeIdentityModeProvider { get; private set; }

        /// <summary>
        /// Replaces any earlier provider.
        /// </summary>
        public void SetRuntimeIdentityModeProvider(IRuntimeIdentityModeProvider provider) => RuntimeIdentityModeProvider = provider;
    }
}
