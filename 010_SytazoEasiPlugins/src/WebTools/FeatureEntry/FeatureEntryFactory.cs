/*
 * Sets up the plugin feature-entry controllers and answers whether a feature entry is enabled.
 * EN.CommandOptions.IsCloud picks the cloud or the shell initializer, and each one fills its own
 * static controller list. The factory asks the initializer to collect its controllers before
 * running their startup initialization. IsEnable later searches the list for the same mode, so it
 * only finds controllers after InitFeatureEntry has run.
 */
using Sytazo.EasiNote;
using Sytazo.EasiPlugins.WebTools.FeatureEntry.Initialize;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.FeatureEntry
{
    internal class FeatureEntryFactory
    {
        /// <summary>
        /// Static and shared across calls, so every InitFeatureEntry in cloud mode adds to this
        /// same list.
        /// </summary>
        private static IList<IPluginFeatureEntryController> CloudPluginFeatureEntryControllers { get; } = new List<IPluginFeatureEntryController>();

        private static IList<IPluginFeatureEntryController> ShellPluginFeatureEntryControllers { get; } = new List<IPluginFeatureEntryController>();

        public static async Task InitFeatureEntry(ILogger logger)
        {
            try
            {
                FeatureEntryInitializer featureEntryService;
                if (EN.CommandOptions.IsCloud)
                {
                    featureEntryService = new CloudFeatureEntryInitializer(
                        logger, CloudPluginFeatureEntryControllers);
                }
                else
                {
                    featureEntryService = new ShellFeatureEntryInitializer(
                        logger, ShellPluginFeatureEntryControllers);
                }

                // Collecting has to come before InitAsync, because InitAsync only initializes
                // controllers that are already in the list.
                featureEntryService.CollectPluginFeatureEntryController();

                await featureEntryService.InitAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so awaiting this never throws, and the list
                // may be left partly filled.
                logger.Error(nameof(InitFeatureEntry), e, nameof(InitFeatureEntry));
            }
        }

        /// <summary>
        /// Returns null when no controller matches the key, for example before initialization.
        /// Otherwise it returns the IsEnable result of the first match.
        /// </summary>
        public static bool? IsEnable(string key)
        {
            if (EN.CommandOptions.IsCloud)
            {
                return CloudPluginFeatureEntryControllers
                    .FirstOrDefault(c => c.IsMatch(key))?.IsEnable();
            }
            else
            {
                return ShellPluginFeatureEntryControllers
                    .FirstOrDefault(c => c.IsMatch(key))?.IsEnable();
            }
        }
    }

    internal class PluginToolFeatureEntryConfiguration : Configurations.Configuration
    {
        public bool? IsBravalioResourceToolEnable
        {
            get => GetBoolean(nameof(IsBravalioResourceToolEnable));
            set => SetValue(value, nameof(IsBravalioResourceToolEnable));
        }
    }
}
