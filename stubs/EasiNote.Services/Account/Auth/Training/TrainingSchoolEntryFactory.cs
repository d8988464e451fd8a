// Stand-in for the training-school feature entries, which the sign-in service hands out and cannot be had here: the
// program stays signed out, so no entry configuration is fetched or changed.
using Sytazo.IO;

namespace Sytazo.EasiNote.Account.Auth.Training
{
    /// <summary>
    /// 培训学校（机构账号）的功能入口配置
    /// </summary>
    public interface ITrainingSchoolEntryProvider
    {
        /// <summary>
        /// 按本地缓存的配置更新功能入口
        /// </summary>
        void UpdateFeatureEntryConfigurationByLocal();

        /// <summary>
        /// 立即从服务器检查功能入口配置
        /// </summary>
        void CheckFeatureEntryConfigurationForce();
    }

    public static class TrainingSchoolEntryFactory
    {
        public static ITrainingSchoolEntryProvider Provider { get; } = new SignedOutTrainingSchoolEntryProvider();

        private sealed class SignedOutTrainingSchoolEntryProvider : ITrainingSchoolEntryProvider
        {
            public void UpdateFeatureEntryConfigurationByLocal() =>
                Log.Info("[TrainingSchool] Signed out: no local entry configuration.");

            public void CheckFeatureEntryConfigurationForce() =>
                Log.Info("[TrainingSchool] The sign-in service is not available here: the entry configuration is not checked.");
        }
    }
}
