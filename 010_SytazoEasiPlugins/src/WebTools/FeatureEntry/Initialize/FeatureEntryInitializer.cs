/*
 * Base class for the mode-specific initializers, holding the logger and the controller list that
 * the factory passes in. Subclasses fill the list in CollectPluginFeatureEntryController.
 * InitAsync then hooks the account login event and initializes each controller for startup.
 */
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account;
using Sytazo.EasiNote.Account.Auth.Login;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.FeatureEntry.Initialize
{
    internal abstract class FeatureEntryInitializer
    {
        protected ILogger Logger { get; }
        protected IList<IPluginFeatureEntryController> ControllerCollection { get; }

        protected FeatureEntryInitializer(ILogger logger, IList<IPluginFeatureEntryController> controllerCollection)
        {
            Logger = logger;
            ControllerCollection = controllerCollection;
        }

        public abstract void CollectPluginFeatureEntryController();

        public async Task InitAsync()
        {
            // Removing the handler before adding it leaves at most one subscription from this
            // instance, even if InitAsync runs again.
            EN.Account.UserLogined -= AccountOnUserLogined;
            EN.Account.UserLogined += AccountOnUserLogined;

            foreach (var controller in ControllerCollection)
            {
                // Controllers are awaited one at a time, in list order.
                await controller.InitializeWhenStartupAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs each controller's login initialization in list order every time the account raises
        /// UserLogined.
        /// </summary>
        private async void AccountOnUserLogined(object sender, LoginEventArgs e)
        {
            foreach (var controller in ControllerCollection)
            {
                await controller.InitializeWhenUserLoginedAsync().ConfigureAwait(false);
            }
        }
    }
}
