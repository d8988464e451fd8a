/*
 * Plugin feature entry contract: initialize at startup and after login, match keys, and report
 * whether it is enabled.
 */
namespace Sytazo.EasiPlugins.WebTools.FeatureEntry;

interface IPluginFeatureEntryController
{
    Task InitializeWhenStartupAsync();

    Task InitializeWhenUserLoginedAsync();

    bool IsMatch(string key);

    bool IsEnable();
}
