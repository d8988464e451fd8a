/*
 * Builds a browser context for an extension UI item, using its Key as the app resource id and
 * marking it as a plugin or element.
 */
namespace Sytazo.EasiPlugins.WebTools.Utils
{
    internal class CommonBrowserContextBuilder
    {
        public static EasiNote.UI.CommonWindow.BrowserContexts.CommonBrowserContext Build(Models.ExtensionUIItem extensionUIItem)
        {
            return new EasiNote.UI.CommonWindow.BrowserContexts.CommonBrowserContext()
            {
                AppResourceId = extensionUIItem.Key,
                IsPluginOrElement = true
            };
        }
    }
}
