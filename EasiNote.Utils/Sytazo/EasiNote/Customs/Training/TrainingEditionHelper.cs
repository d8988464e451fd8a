/*
 * Answers whether this is the training edition by asking an injected identity provider; until one
 * is set, the answer is false.
 */
using Sytazo.EasiNote.Account.RuntimeIdentity;

namespace Sytazo.EasiNote.Customs.Training
{
    /// <summary>
    /// 培训版的特性
    /// </summary>
    public static class TrainingEditionHelper
    {
        /// <summary>
        /// Null until the setter runs.
        /// </summary>
        private static IRuntimeIdentityModeProvider? _provider;

        /// <summary>
        /// 是否为培训版
        /// </summary>
        public static bool IsTrainingEdition => _provider?.IsTraining ?? false;

        public static void SetTrainingEditionProvider(IRuntimeIdentityModeProvider provider) => _provider = provider;
    }
}
